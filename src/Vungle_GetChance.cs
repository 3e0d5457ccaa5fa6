using UnityEngine;
using Fentaza.Framework;

/// <summary>
/// Out of chances, the player is offered once per game to watch a rewarded video for one more
/// chance. A finished video (Advertisement.didCompleteVideo) gives the chance and goes on with
/// the game; a skipped or failed one (didCloseVideo) or a refusal ends the game.
/// </summary>
public class Vungle_GetChance : MonoBehaviour
{
    public static Vungle_GetChance instance = null;

    public bool canVungle_GetChance = true;
    public GameObject popUpOffer;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void PopVungle_GetChance()
    {
        canVungle_GetChance = false;
        popUpOffer.SetActive(true);
    }

    /// <summary>"Watch" button of the offer.</summary>
    public void WatchVideo()
    {
        FentazaSDK.Advertisement.didCompleteVideo += VideoCompleted;
        FentazaSDK.Advertisement.didCloseVideo += VideoClosed;
        Ads.Call_VideoAds();
    }

    /// <summary>"No thanks" button of the offer: the next question call ends the game.</summary>
    public void Decline()
    {
        popUpOffer.SetActive(false);
        QuestionsManager.instance.NextQuestion();
    }

    void VideoCompleted()
    {
        RemoveVideoListeners();
        popUpOffer.SetActive(false);
        QuestionsManager.instance.PlusOneChance();
        QuestionsManager.instance.NextQuestion();
    }

    void VideoClosed()
    {
        RemoveVideoListeners();
        Decline();
    }

    void RemoveVideoListeners()
    {
        FentazaSDK.Advertisement.didCompleteVideo -= VideoCompleted;
        FentazaSDK.Advertisement.didCloseVideo -= VideoClosed;
    }
}
