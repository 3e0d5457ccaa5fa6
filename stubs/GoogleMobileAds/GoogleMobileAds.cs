// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api, and the GoogleMobileAds namespace): a
// plain stand-in. Ads are printed; a shown interstitial raises AdClosed on a later frame, as if the player
// closed it. As in the plugin, a destroyed interstitial is no longer loaded.
using System;
using UnityEngine;

namespace GoogleMobileAds
{
	/// <summary>Only here so that `using GoogleMobileAds;` resolves; the code uses GoogleMobileAds.Api.</summary>
	public static class MobileAdsNamespace
	{
	}
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize SmartBanner = new AdSize(0, 0);

		public AdSize(int width, int height)
		{
		}
	}

	public class AdRequest
	{
		AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public event EventHandler<EventArgs> AdClosed;

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[Google Mobile Ads stand-in] banner loaded " + adUnitId);
		}

		public void Show()
		{
			Debug.Log("[Google Mobile Ads stand-in] banner shown " + adUnitId);
		}

		public void Hide()
		{
			Debug.Log("[Google Mobile Ads stand-in] banner hidden " + adUnitId);
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public event EventHandler<EventArgs> AdClosed;

		public void LoadAd(AdRequest request)
		{
			Debug.Log("[Google Mobile Ads stand-in] interstitial loaded " + adUnitId);
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			Debug.Log("[Google Mobile Ads stand-in] interstitial shown " + adUnitId);
			loaded = false;
			UnityHost.Post(() =>
			{
				if (AdClosed != null)
					AdClosed(this, EventArgs.Empty);
			});
		}

		public void Destroy()
		{
			Debug.Log("[Google Mobile Ads stand-in] interstitial destroyed " + adUnitId);
			loaded = false;
		}
	}
}
