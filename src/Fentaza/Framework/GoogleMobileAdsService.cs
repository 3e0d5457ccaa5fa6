/*
 * Wraps the Google Mobile Ads banner and interstitial for IAdsService. Init builds both ad objects
 * from the FentazaAdsSettings ids, size and position, loads them, and hides the banner until
 * ShowBannerAds. The close events reach listeners through private handlers that invoke stored
 * Action fields. The event accessors dereference bannerAd and interstitialAd, so subscribing
 * before Init throws a NullReferenceException.
 */
using strange.extensions.command.impl;
using UnityEngine.SceneManagement;
using strange.extensions.context.api;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using System;

namespace Fentaza.Framework
{
	public class GoogleMobileAdsService : IAdsService
	{
		
		private BannerView bannerAd;
		private InterstitialAd interstitialAd;

		private System.Action _didCloseInterstitial;
		private Action _didCloseBanner;

		public event Action didCloseInterstitial {
			add {
				// The SDK handler is attached only when the first listener arrives, that is, while
				// the field is still null.
				if (_didCloseInterstitial == null)
					this.interstitialAd.AdClosed += InterstitialAdClosed;
				_didCloseInterstitial += value;
			}
			remove {
				// Detaches only when the removed delegate equals the whole invocation list. For
				// example, after adding A then B, removing B keeps the handler because A+B is not
				// B. Removing A afterwards matches and detaches it.
				if (_didCloseInterstitial == value)
					this.interstitialAd.AdClosed -= InterstitialAdClosed;
				_didCloseInterstitial -= value;
			}
		}
		
		public event System.Action didClickInterstitial;
		public event Action didCloseBanner {
			add {
				// Unlike the interstitial event, every add attaches the handler again and every
				// remove detaches one copy.
				this.bannerAd.AdClosed += BannerAdClosed;
				_didCloseBanner += value;
			}
			remove {
				this.bannerAd.AdClosed -= BannerAdClosed;
				_didCloseBanner -= value;
			}
		}

		public event System.Action didCompleteVideo;
		public event System.Action didCloseVideo;
		

		private void InterstitialAdClosed (object sender, EventArgs e)
		{
			if (_didCloseInterstitial != null)
				_didCloseInterstitial ();
		}

		private void BannerAdClosed (object sender, EventArgs e)
		{
			if(_didCloseBanner != null)
				_didCloseBanner();
		}

		#region IAdsInterface implementation

		public void Init()
		{	
			Debug.Log("[Google Ads] Init");
			
			bannerAd = new BannerView(FentazaAdsSettings.GoogleMobileAdsBannerId,FentazaAdsSettings.GoogleMobileAdsBannerSize, FentazaAdsSettings.GoogleMobileAdsBannerPosition);
			interstitialAd = new InterstitialAd(FentazaAdsSettings.GoogleMobileAdsInterstitialId);
			
			bannerAd.LoadAd(FentazaAdsSettings.adRequest);
			// Loading first and then hiding leaves the banner ready but invisible until
			// ShowBannerAds calls Show.
			bannerAd.Hide();
			
			interstitialAd.LoadAd(FentazaAdsSettings.adRequest);
		}


		public void ShowBannerAds ()
		{
			Debug.Log ("[Google Ads] Show Banner");
			bannerAd.Show ();
		}

		public void ShowInterstitialAds ()
		{
			Debug.Log ("[Google Ads] Show Interstitial");
			
			// When the interstitial is not loaded, only a warning is logged and nothing is shown.
			if (interstitialAd.IsLoaded ()) {
				interstitialAd.Show();
			} else {
				Debug.LogWarning("Interstitial is not ready yet.");
			}
		}

		public void ShowVideoAds ()
		{
			Debug.LogWarning ("[Google Ads] No Video Ads implementation!!!");
		}

		public void DestroyBannerAds ()
		{
			Debug.Log ("[Google Ads] Destroy Banner Ads");
			// The banner is only hidden, not destroyed, so a later ShowBannerAds can display it
			// again.
			bannerAd.Hide ();
		
		}

		public void DestroyInterstitalAds ()
		{
			Debug.Log ("[Google Ads] Destroy Interstitial Ads");
			interstitialAd.Destroy();
		}

		public bool CheckAds (AdsType type)
		{
			// Returns true for every AdsType, including Video, which this class cannot show.
			return true;
		}

		#endregion
	}

}
