// Stand-in for the game's Unity Ads wrapper (UnityAdsManager): Show plays a blank video and reports Finished on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
	/// <summary>Seconds a video may take to start.</summary>
	public const float TimeLimit = 5f;

	static UnityAdsManager player;

	readonly List<KeyValuePair<int, Action<ShowResult>>> playing = new List<KeyValuePair<int, Action<ShowResult>>>();

	public static void Show(Action<ShowResult> resultCallback)
	{
		Debug.Log("UnityAds: playing a blank video");
		if (player == null)
		{
			GameObject go = new GameObject("UnityAdsManager");
			DontDestroyOnLoad(go);
			player = go.AddComponent<UnityAdsManager>();
		}
		player.playing.Add(new KeyValuePair<int, Action<ShowResult>>(Engine.frameCount, resultCallback));
	}

	void Update()
	{
		List<KeyValuePair<int, Action<ShowResult>>> ended = playing.FindAll(p => p.Key < Engine.frameCount);
		playing.RemoveAll(p => p.Key < Engine.frameCount);
		foreach (KeyValuePair<int, Action<ShowResult>> video in ended)
		{
			Debug.Log("UnityAds: video finished");
			video.Value(ShowResult.Finished);
		}
	}
}
