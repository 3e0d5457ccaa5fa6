/*
 * Connects the test ads view to three ad services. Each view signal is forwarded to one call on
 * the Google, Chartboost or Unity service, and the Chartboost interstitial-close event is logged.
 * Listeners are attached in OnRegister and detached in OnRemove with the same handlers, so the two
 * lists must stay in step.
 */
using strange.extensions.mediation.impl;
using Fentaza.Framework;
using UnityEngine;

namespace com.fentaza.sdk.test.ads
{
	public class TestAdsMediator : Mediator
	{
		[Inject]
		public TestAdsView view{ get; set; }

		/// <summary>
		/// The named injection key picks which IAdsService binding fills each property, so all
		/// three can share one interface type.
		/// </summary>
		[Inject(AdsProvider.GoogleMobileAds)]
		public IAdsService googleService { get; set; }
		[Inject(AdsProvider.Chartboost)]
		public IAdsService chartboostService { get; set; }
		[Inject(AdsProvider.UnityAds)]
		public IAdsService unityService{ get; set; }

		public override void OnRegister ()
		{
			view.showGoogleInterstitial.AddListener (ShowGoogleInterstitialAds);
			view.showGoogleBanner.AddListener (ShowGoogleBannerAds);
			view.destroyGoogleBanner.AddListener (DestroyGoogleBannerAds);
			view.showChartboostInterstitial.AddListener (ShowChartboostInterstitialAds);
			view.showChartboostVideo.AddListener (ShowChartboostVideoAds);
			view.showUnityVideo.AddListener (ShowUnityVideoAds);

			// The event subscription keeps this mediator reachable from the service until OnRemove
			// unsubscribes it.
			chartboostService.didCloseInterstitial += DidCloseInterstitial;
		}
		
		public override void OnRemove ()
		{
			view.showGoogleInterstitial.RemoveListener(ShowGoogleInterstitialAds);
			view.showGoogleBanner.RemoveListener (ShowGoogleBannerAds);
			view.destroyGoogleBanner.RemoveListener (DestroyGoogleBannerAds);
			view.showChartboostInterstitial.RemoveListener (ShowChartboostInterstitialAds);
			view.showChartboostVideo.RemoveListener (ShowChartboostVideoAds);
			view.showUnityVideo.RemoveListener (ShowUnityVideoAds);

			chartboostService.didCloseInterstitial -= DidCloseInterstitial;
		}

		void DidCloseInterstitial()
		{
			Debug.Log ("Close Interstitial");
		}

		#region Google Service
		void ShowGoogleInterstitialAds()
		{
			googleService.ShowInterstitialAds ();
		}

		void ShowGoogleBannerAds()
		{
			googleService.ShowBannerAds ();
		}

		void DestroyGoogleBannerAds()
		{
			googleService.DestroyBannerAds ();
		}
		#endregion

		#region Chartboost Service
		void ShowChartboostInterstitialAds()
		{
			chartboostService.ShowInterstitialAds ();
		}

		void ShowChartboostVideoAds()
		{
			chartboostService.ShowVideoAds ();
		}
		#endregion

		#region Unity Services
		void ShowUnityVideoAds()
		{
			unityService.ShowVideoAds ();
		}
		#endregion
	}
}
