/*
 * Adapts the Chartboost SDK's static ad API to IAdsService so callers never touch Chartboost
 * types. Each public event's add/remove accessor subscribes or unsubscribes a private handler on
 * the matching static Chartboost event and keeps the caller's delegate in a private Action field.
 * When Chartboost fires, the handler drops the SDK arguments and invokes the stored Action. Init
 * attaches the Chartboost component to the injected context view. The show methods display the ad
 * at the default location and then cache the next one. Banners are not supported.
 */
using UnityEngine;
using ChartboostSDK;

namespace Fentaza.Framework
{
	public class ChartboostAdsService : IAdsService
	{
		private System.Action _didCloseInterstitial;
		private System.Action _didClickInterstitial;
		private System.Action _didCompleteVideo;
		private System.Action _didCloseVideo;
		private System.Action _didClickVideo;

		[Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }


		/// <summary>
		/// Every add attaches DidCloseInterstitial to the Chartboost event once more, and every
		/// remove detaches one copy. Remove a listener with the same delegate instance that was
		/// added, so the attachments on both sides stay paired.
		/// </summary>
		public event System.Action didCloseInterstitial {
			add {
				Chartboost.didCloseInterstitial += DidCloseInterstitial;
				this._didCloseInterstitial += value;
			}
			remove {
				Chartboost.didCloseInterstitial -= DidCloseInterstitial;
				this._didCloseInterstitial -= value;
			}
		}

		public event System.Action didClickInterstitial {
			add {
				Chartboost.didClickInterstitial += DidClickInterstitial;
				this._didClickInterstitial += value;
			}
			remove {
				Chartboost.didClickInterstitial -= DidClickInterstitial;
				this._didClickInterstitial -= value;
			}
		}

		/// <summary>
		/// Plain field-like event declared for IAdsService; nothing in this class raises it,
		/// because this provider shows no banners.
		/// </summary>
		public event System.Action didCloseBanner;

		/// <summary>
		/// Rewarded-video completion from Chartboost is surfaced as didCompleteVideo; the accessors
		/// follow the same pairing rule as the interstitial events.
		/// </summary>
		public event System.Action didCompleteVideo {
			add {
				Chartboost.didCompleteRewardedVideo += DidCompleteVideo;
				this._didCompleteVideo += value;
			}
			remove {
				Chartboost.didCompleteRewardedVideo -= DidCompleteVideo;
				this._didCompleteVideo -= value;
			}
		}

		/// <summary>
		/// The Chartboost dismiss event is what drives didCloseVideo.
		/// </summary>
		public event System.Action didCloseVideo {
			add {
				Chartboost.didDismissRewardedVideo += DidDissmisVideo;
				this._didCloseVideo += value;
			}
			remove {
				Chartboost.didDismissRewardedVideo -= DidDissmisVideo;
				this._didCloseVideo -= value;
			}
		}

		public event System.Action didClickVideo {
			add {
				Chartboost.didClickRewardedVideo += DidClickVideo;
				this._didClickVideo += value;
			}
			remove {
				Chartboost.didClickRewardedVideo -= DidClickVideo;
				this._didClickVideo -= value;
			}
		}


		/// <summary>
		/// The null check lets Chartboost fire after every listener has been removed without
		/// throwing.
		/// </summary>
		private void DidCloseInterstitial(CBLocation location){
			if (this._didCloseInterstitial != null)
				this._didCloseInterstitial ();
		}

		void DidClickInterstitial (CBLocation obj)
		{
			if (this._didClickInterstitial != null)
				this._didClickInterstitial ();
		}

		/// <summary>
		/// Both the location and the integer argument are discarded, so listeners only learn that a
		/// rewarded video finished.
		/// </summary>
		void DidCompleteVideo (CBLocation arg1, int arg2)
		{
			if (this._didCompleteVideo != null)
				this._didCompleteVideo ();
		}

		void DidDissmisVideo (CBLocation obj)
		{
			if (this._didCloseVideo != null)
				this._didCloseVideo ();
		}

		void DidClickVideo (CBLocation obj)
		{
			if (this._didClickVideo != null)
				this._didClickVideo ();
		}

		#region IAdsInterface implementation

		/// <summary>
		/// contextView must already be injected. Adding the component here places the Chartboost
		/// MonoBehaviour on that GameObject.
		/// </summary>
		public void Init()
		{
			Debug.Log("[Chartboost Ads] Init");
			contextView.AddComponent<ChartboostSDK.Chartboost>();
		}


		public void ShowBannerAds ()
		{
			Debug.LogWarning ("[Chartboost Ads] Doesn't have Banner Ads Implementation");
		}

		public void ShowInterstitialAds ()
		{
			Debug.Log ("[Chartboost Ads] Show Interstitial");
			// Showing comes before caching, so this call uses whatever ad was cached earlier and
			// then starts loading the next one for the following call.
			Chartboost.showInterstitial (CBLocation.Default);
			Chartboost.cacheInterstitial (CBLocation.Default);
		}

		public void ShowVideoAds ()
		{
			Debug.Log ("[Chartboost Ads] Show Video");
			Chartboost.showRewardedVideo (CBLocation.Default);
			Chartboost.cacheRewardedVideo (CBLocation.Default);
		}

		public void DestroyBannerAds ()
		{
			Debug.LogWarning ("[Chartboost Ads] No Destroy Banner Implementation!");
		}

		public void DestroyInterstitalAds ()
		{
			Debug.LogWarning ("[Chartboost Ads] No Destroy Interstitial Implementation");
		}

		/// <summary>
		/// Readiness is asked of Chartboost at the default location. Any AdsType other than
		/// Interstitial or Video falls to default and reports false.
		/// </summary>
		public bool CheckAds (AdsType type)
		{
			bool isready = false;
			switch (type) {
			case AdsType.Interstitial:
				isready = Chartboost.hasInterstitial (CBLocation.Default);
				break;
			case AdsType.Video:
				isready = Chartboost.hasRewardedVideo (CBLocation.Default);
				break;
			default:
				break;
			}
			return isready;
		}

		#endregion
	}
}
