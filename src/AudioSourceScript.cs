using UnityEngine;

/// <summary>
/// The round's jingles, which QuestionsManager plays through AudioManager.MusicBackground.
/// </summary>
public class AudioSourceScript : MonoBehaviour
{
    public static AudioSourceScript instance = null;

    public AudioClip AudioQuestion;
    public AudioClip AudioAnswerCorrect;
    public AudioClip AudioAnswerWrong;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
