/*
 * Relays ad events from three injected ad services (Google Mobile Ads, Chartboost, Unity Ads)
 * through a single set of static events. It also sends show and availability requests to whichever
 * service an AdsProvider value selects. The SDK calls AddListener from its Init and RemoveListener
 * from its OnDestroy, so both depend on _instance already being set. ShowAds picks a service by
 * provider and then a show method by AdsType, while CheckAds asks the chosen service directly. A
 * null reference during these requests is logged instead of being thrown to the caller.
 */
using System;
using UnityEngine;

namespace Fentaza.Framework {
    public partial class FentazaSDK {
        public static class Advertisement {
            /// <summary>
            /// Raised when any of the three services reports that an interstitial closed;
            /// subscribers cannot tell which provider sent it, and the same holds for the other
            /// four events.
            /// </summary>
            public static event Action didCloseInterstitial;
            public static event Action didClickInterstitial;
            public static event Action didCloseBanner;
            public static event Action didCompleteVideo;
            public static event Action didCloseVideo;

            /// <summary>
            /// Subscribes the same relay handler to the matching event on every provider, so an
            /// event from any provider reaches the one public event. Each call adds one more
            /// subscription per handler, so calling it twice without RemoveListener relays every
            /// event twice.
            /// </summary>
            public static void AddListener () {
                _instance.googleService.didClickInterstitial += ClickInterstitial;
                _instance.googleService.didCloseBanner += CloseBanner;
                _instance.googleService.didCloseInterstitial += CloseInterstitial;
                _instance.googleService.didCloseVideo += CloseVideo;
                _instance.googleService.didCompleteVideo += CompleteVideo;

                _instance.chartboostService.didClickInterstitial += ClickInterstitial;
                _instance.chartboostService.didCloseBanner += CloseBanner;
                _instance.chartboostService.didCloseInterstitial += CloseInterstitial;
                _instance.chartboostService.didCloseVideo += CloseVideo;
                _instance.chartboostService.didCompleteVideo += CompleteVideo;

                _instance.unityService.didClickInterstitial += ClickInterstitial;
                _instance.unityService.didCloseBanner += CloseBanner;
                _instance.unityService.didCloseInterstitial += CloseInterstitial;
                _instance.unityService.didCloseVideo += CloseVideo;
                _instance.unityService.didCompleteVideo += CompleteVideo;
            }

            /// <summary>
            /// Mirrors AddListener handler for handler; each removal takes away one subscription,
            /// so it pairs with exactly one earlier AddListener.
            /// </summary>
            public static void RemoveListener () {
                _instance.googleService.didClickInterstitial -= ClickInterstitial;
                _instance.googleService.didCloseBanner -= CloseBanner;
                _instance.googleService.didCloseInterstitial -= CloseInterstitial;
                _instance.googleService.didCloseVideo -= CloseVideo;
                _instance.googleService.didCompleteVideo -= CompleteVideo;

                _instance.chartboostService.didClickInterstitial -= ClickInterstitial;
                _instance.chartboostService.didCloseBanner -= CloseBanner;
                _instance.chartboostService.didCloseInterstitial -= CloseInterstitial;
                _instance.chartboostService.didCloseVideo -= CloseVideo;
                _instance.chartboostService.didCompleteVideo -= CompleteVideo;

                _instance.unityService.didClickInterstitial -= ClickInterstitial;
                _instance.unityService.didCloseBanner -= CloseBanner;
                _instance.unityService.didCloseInterstitial -= CloseInterstitial;
                _instance.unityService.didCloseVideo -= CloseVideo;
                _instance.unityService.didCompleteVideo -= CompleteVideo;
            }

            /// <summary>
            /// The null check keeps a raise with no subscribers from throwing; the other four relay
            /// methods below follow the same pattern.
            /// </summary>
            static void CloseInterstitial () {
                if (didCloseInterstitial != null) {
                    didCloseInterstitial ();
                }
            }

            static void ClickInterstitial () {
                if (didClickInterstitial != null) {
                    didClickInterstitial ();
                }
            }

            static void CloseBanner () {
                if (didCloseBanner != null) {
                    didCloseBanner ();
                }
            }

            static void CompleteVideo () {
                if (didCompleteVideo != null) {
                    didCompleteVideo ();
                }
            }

            static void CloseVideo () {
                if (didCloseVideo != null) {
                    didCloseVideo ();
                }
            }

            /// <summary>
            /// Provider values other than the three handled cases fall to default and show nothing.
            /// The catch covers a null _instance, a null injected service, or a
            /// NullReferenceException thrown inside the service's show call, and only logs it.
            /// </summary>
            public static void ShowAds (AdsProvider provider, AdsType type) {
                try {
                    switch (provider) {
                    case AdsProvider.Chartboost:
                        ShowSelectedAds (_instance.chartboostService, type);
                        break;
                    case AdsProvider.GoogleMobileAds:
                        ShowSelectedAds (_instance.googleService, type);
                        break;
                    case AdsProvider.UnityAds:
                        ShowSelectedAds (_instance.unityService, type);
                        break;
                    default:
                        break;
                    }
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
            }

            /// <summary>
            /// Chooses the show method by ad type, and an unhandled AdsType does nothing.
            /// selectedService is used without a check, so a null service raises the
            /// NullReferenceException that ShowAds catches.
            /// </summary>
            static void ShowSelectedAds (IAdsService selectedService, AdsType type) {
                switch (type) {
                case AdsType.Video:
                    selectedService.ShowVideoAds ();
                    break;
                case AdsType.Banner:
                    selectedService.ShowBannerAds ();
                    break;
                case AdsType.Interstitial:
                    selectedService.ShowInterstitialAds ();
                    break;
                default:
                    break;
                }
            }

            /// <summary>
            /// Returns the chosen service's own answer for the ad type. It returns false for an
            /// unknown provider, because isAvailable keeps its initial value, and for any null
            /// reference in the lookup or call, after logging it.
            /// </summary>
            public static bool CheckAds (AdsProvider provider, AdsType type) {
                try {
                    bool isAvailable = false;
                    switch (provider) {
                    case AdsProvider.Chartboost:
                        isAvailable = _instance.chartboostService.CheckAds (type);
                        break;
                    case AdsProvider.GoogleMobileAds:
                        isAvailable = _instance.googleService.CheckAds (type);
                        break;
                    case AdsProvider.UnityAds:
                        isAvailable = _instance.unityService.CheckAds (type);
                        break;
                    default:
                        break;
                    }
                    return isAvailable;
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                    return false;
                }
            }

            /// <summary>
            /// Only the Google service is asked to destroy its banner; Chartboost and Unity Ads are
            /// not touched here.
            /// </summary>
            public static void DestroyBannerAds () {
                try {
                    _instance.googleService.DestroyBannerAds ();
                }
                catch (NullReferenceException e) {
                    Debug.LogException (e);
                }
            }
        }
    }

}
