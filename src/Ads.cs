/*
 * Static helpers that show ads through the SDK's Advertisement class, each hard-wiring one
 * provider and format: Unity Ads video, Chartboost or Google Mobile Ads interstitials, and Google
 * banners.
 */
using Fentaza.Framework;
using static Fentaza.Framework.FentazaSDK;

public static class Ads {

  public static void Call_VideoAds ()
  {
    Advertisement.ShowAds (AdsProvider.UnityAds, AdsType.Video);
  }

  public static void Call_Interstitial_Chartboost ()
  {
    Advertisement.ShowAds (AdsProvider.Chartboost, AdsType.Interstitial);
  }

  public static void Call_Interstitial ()
  {
    Advertisement.ShowAds (AdsProvider.GoogleMobileAds, AdsType.Interstitial);
  }

    public static void Call_Banner()
    {
        Advertisement.ShowAds(AdsProvider.GoogleMobileAds, AdsType.Banner);
    }

    /// <summary>
    /// Removing the banner takes no provider or format, unlike showing it.
    /// </summary>
    public static void Destroy_Banner()
    {
        Advertisement.DestroyBannerAds();
    }

}
