using UnityEngine;
using Fentaza.Framework;

/// <summary>
/// The share prompts shown after an answer; at the end of a game it keeps the score, which the
/// share button posts with a screenshot.
/// </summary>
public class ShareReward : MonoBehaviour
{
    public GameObject shareTrue;
    public GameObject shareFalse;
    int correctAnswer;

    public void PopTrue()
    {
        shareTrue.SetActive(true);
    }

    public void PopFalse()
    {
        shareFalse.SetActive(true);
    }

    public void HideAllShare()
    {
        shareTrue.SetActive(false);
        shareFalse.SetActive(false);
    }

    public void Set_correctAnswer(int correct)
    {
        correctAnswer = correct;
    }

    /// <summary>Share button.</summary>
    public void Share()
    {
        FentazaSDK.Social.PostScreenshot("Aku menjawab " + correctAnswer + " soal dengan benar!");
    }
}
