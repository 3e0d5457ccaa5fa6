/*
 * Adapts Unity Ads to the IAdsService interface. Only video ads are actually shown; the banner and
 * interstitial methods only log warnings. Init must succeed before ShowVideoAds, since it creates
 * the ShowOptions whose callback turns each ad result into didCompleteVideo or didCloseVideo.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class UnityAdsService : IAdsService
    {
        private ShowOptions adShowOptions;
        public UnityAdsService()
        {
        }

        public event Action didCloseInterstitial;
        public event Action didClickInterstitial;
        public event Action didCloseBanner;
        public event Action didCompleteVideo;
        public event Action didCloseVideo;

        string gameId
        {
            get
            {
                // The configured id is used unless it is null or empty, or the game is running in
                // the Windows or macOS editor; in those cases a fixed literal id is returned
                // instead.
                if (string.IsNullOrEmpty(FentazaAdsSettings.UnityAdsGameId) || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
                {
                    return "123";
                }

                return FentazaAdsSettings.UnityAdsGameId;
            }
        }

        /// <summary>
        /// Failed and Skipped both raise didCloseVideo, and only Finished raises didCompleteVideo.
        /// Each event is null-checked because it may have no subscribers.
        /// </summary>
        private void AdsCallback(ShowResult result)
        {
            Debug.Log("Ads Result" + result);
            switch (result)
            {
                case ShowResult.Failed:
                case ShowResult.Skipped:
                    if (didCloseVideo != null)
                        didCloseVideo();
                    break;
                case ShowResult.Finished:
                    if (didCompleteVideo != null)
                        didCompleteVideo();
                    break;
            }
        }

        public void Init()
        {
            Debug.Log("[Unity Ads] Init");
            if (Advertisement.isSupported)
            {
                Advertisement.allowPrecache = true;
                Advertisement.Initialize(gameId, false);
                // Setting pause to true pauses the game while the ad plays. On an unsupported
                // platform these options stay null.
                adShowOptions = new ShowOptions {pause = true, resultCallback = AdsCallback};
            }
            else
            {
                Debug.LogError("Platform not supported");
            }
        }

        public void ShowBannerAds()
        {
            Debug.LogWarning("[Unity Ads] No Banner Ads Implementation");
        }

        public void ShowInterstitialAds()
        {
            Debug.LogWarning("[Unity Ads] Show Interstitial");
        }

        public void ShowVideoAds()
        {
            // The readiness check and Show both pass a null placement id, so they refer to the
            // same placement.
            if (Advertisement.isReady(null))
            {
                Debug.Log("[Unity Ads] Show Video");
                Advertisement.Show(null, adShowOptions);
            }
            else
            {
                Debug.LogWarning("[Unity Ads] Video not ready");
            }
        }

        public void DestroyBannerAds()
        {
            Debug.LogWarning("[Unity Ads] No Banner Ads Implementation");
        }

        public void DestroyInterstitalAds()
        {
            Debug.LogWarning("[Unity Ads] No Interstital Ads Implemention");
        }

        /// <summary>
        /// Only AdsType.Video is actually checked; every other type reports false.
        /// </summary>
        public bool CheckAds(AdsType type)
        {
            bool resultCheckAds = false;
            switch (type)
            {
                case AdsType.Video:
                    resultCheckAds = Advertisement.isReady(null);
                    break;
            }
            return resultCheckAds;
        }
    }
}
