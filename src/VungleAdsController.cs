using UnityEngine;
using Fentaza.Framework;

/// <summary>
/// The "watch a video for a heart" offer: it is armed again each time a heart comes back
/// (TimeManager calls SetCanPopVungle) and a finished video gives one heart.
/// </summary>
public class VungleAdsController : MonoBehaviour
{
    public static VungleAdsController instance = null;

    public bool canPopVungle = true;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SetCanPopVungle()
    {
        canPopVungle = true;
    }

    /// <summary>Heart-video button: once per armed offer, and only when a heart is missing.</summary>
    public void PopVungle()
    {
        if (canPopVungle && GameManager.instance.heartToPlay < GameManager.instance.maxHeart)
        {
            canPopVungle = false;
            FentazaSDK.Advertisement.didCompleteVideo += VideoCompleted;
            FentazaSDK.Advertisement.didCloseVideo += RemoveVideoListeners;
            Ads.Call_VideoAds();
        }
    }

    void VideoCompleted()
    {
        RemoveVideoListeners();
        GameManager.instance.SpawnNextHeart();
    }

    void RemoveVideoListeners()
    {
        FentazaSDK.Advertisement.didCompleteVideo -= VideoCompleted;
        FentazaSDK.Advertisement.didCloseVideo -= RemoveVideoListeners;
    }
}
