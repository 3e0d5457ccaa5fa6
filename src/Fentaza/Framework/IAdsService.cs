/*
 * Declares an ads provider: Init, showing banner, interstitial and video ads, removing the banner,
 * an AdsType availability check, and close, click and completion events.
 */
using System;

namespace Fentaza.Framework
{
	public interface IAdsService
	{
		event Action didCloseInterstitial;
		event Action didClickInterstitial;
		event Action didCloseBanner;
		event Action didCompleteVideo;
		event Action didCloseVideo;
		void Init();
		void ShowBannerAds();
		void ShowInterstitialAds();
		void ShowVideoAds();
		void DestroyBannerAds();
		bool CheckAds(AdsType type);
	}
}
