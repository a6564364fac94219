// Stand-in for the AppLovin SDK's Unity plugin: no rewarded video is ever ready.
using UnityEngine;

public static class AppLovin
{
	public static void SetUnityAdListener(string gameObjectName)
	{
	}

	public static bool IsIncentInterstitialReady()
	{
		return false;
	}

	public static void ShowRewardedInterstitial()
	{
		Debug.Log("AppLovin: no video ready");
	}

	public static void LoadRewardedInterstitial()
	{
		Debug.Log("AppLovin: no video to load");
	}
}
