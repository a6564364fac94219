// Stand-in for the game's Chartboost wrapper (ChartboostCustom): no rewarded video is ever ready.
using System;
using UnityEngine;

public static class ChartboostCustom
{
	public static Action RewardAction;
	public static Action CloseAction;

	public static bool HasRewardedVideo
	{
		get { return false; }
	}

	public static void ShowRewardedVideo()
	{
		Debug.Log("Chartboost: no video ready");
	}
}
