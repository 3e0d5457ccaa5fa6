// Stand-in for the Chartboost Unity SDK (ChartboostSDK.Chartboost, CBLocation): a plain stand-in. Shown ads
// are printed; on a later frame an interstitial raises didCloseInterstitial and a rewarded video raises
// didCompleteRewardedVideo then didDismissRewardedVideo, as if the player watched and closed it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class Chartboost : MonoBehaviour
	{
		static readonly HashSet<CBLocation> cachedInterstitials = new HashSet<CBLocation>();
		static readonly HashSet<CBLocation> cachedVideos = new HashSet<CBLocation>();

		public static event Action<CBLocation> didCloseInterstitial;
		/// <summary>
		/// Neither click event is ever raised by this stub; the real SDK raises them when the
		/// player taps an ad.
		/// </summary>
		public static event Action<CBLocation> didClickInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;

		public static void cacheInterstitial(CBLocation location)
		{
			Debug.Log("[Chartboost stand-in] cache interstitial " + location);
			cachedInterstitials.Add(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Debug.Log("[Chartboost stand-in] cache rewarded video " + location);
			cachedVideos.Add(location);
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return cachedInterstitials.Contains(location);
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return cachedVideos.Contains(location);
		}

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("[Chartboost stand-in] interstitial shown " + location);
			cachedInterstitials.Remove(location);
			UnityHost.Post(() =>
			{
				if (didCloseInterstitial != null)
					didCloseInterstitial(location);
			});
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("[Chartboost stand-in] rewarded video shown " + location);
			cachedVideos.Remove(location);
			UnityHost.Post(() =>
			{
				if (didCompleteRewardedVideo != null)
					didCompleteRewardedVideo(location, 1);
				if (didDismissRewardedVideo != null)
					didDismissRewardedVideo(location);
			});
		}
	}
}
