using UnityEngine;

/// <summary>
/// Hearts (lives) and the play/end screens: a game costs one heart, TimeManager brings hearts back
/// one per heartRegenRate seconds up to maxHeart. The count is kept in PlayerPrefs "heartToPlay",
/// which TimeManager reads when it replays the time spent away.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    public int heartToPlay;
    public int maxHeart = 5;
    public int heartRegenRate = 300;

    public GameObject playScreen;
    public GameObject endScreen;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        heartToPlay = PlayerPrefs.HasKey("heartToPlay") ? PlayerPrefs.GetInt("heartToPlay") : maxHeart;
    }

    /// <summary>Play button: spends a heart and starts a new game; does nothing without hearts.</summary>
    public void PlayGame()
    {
        if (heartToPlay <= 0)
        {
            return;
        }
        heartToPlay--;
        PlayerPrefs.SetInt("heartToPlay", heartToPlay);
        TimeManager.instance.setTimeToWait(heartRegenRate);

        endScreen.SetActive(false);
        playScreen.SetActive(true);
        QuestionsManager.instance.ResetGame();
        QuestionsManager.instance.NextQuestion();
    }

    public void GoToEndScreen()
    {
        playScreen.SetActive(false);
        endScreen.SetActive(true);
    }

    public void SpawnNextHeart()
    {
        if (heartToPlay < maxHeart)
        {
            heartToPlay++;
            PlayerPrefs.SetInt("heartToPlay", heartToPlay);
        }
    }

    public void fullHeart()
    {
        heartToPlay = maxHeart;
        PlayerPrefs.SetInt("heartToPlay", heartToPlay);
    }
}
