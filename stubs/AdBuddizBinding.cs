// Stand-in for the ad service's binding: it shows no ad. Each call is logged and kept in Calls for a
// run or test to read.
using System.Collections.Generic;
using UnityEngine;

public static class AdBuddizBinding
{
	public static readonly List<string> Calls = new List<string>();

	static void Ask(string call)
	{
		Calls.Add(call);
		Debug.Log("AdBuddiz: " + call);
	}

	public static void SetAndroidPublisherKey(string publisherKey) => Ask("SetAndroidPublisherKey");
	public static void CacheAds() => Ask("CacheAds");
	public static void ShowAd() => Ask("ShowAd");

	public static class RewardedVideo
	{
		public static void Fetch() => Ask("RewardedVideo.Fetch");
		public static void Show() => Ask("RewardedVideo.Show");
	}
}
