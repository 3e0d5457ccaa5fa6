using UnityEngine;
using System.Collections;

/// <summary>
/// The player's avatar: collects points from correct answers and evolves to its next form when
/// it has pointToEvolve of them; the form (levelEvolve) and the points are saved with ES2.
/// </summary>
public class Character : MonoBehaviour
{
    public static Character instance = null;

    /// <summary>True while an evolution plays; QuestionsManager.NextQuestion waits for it.</summary>
    public bool evolve = false;
    public int levelEvolve = 0;
    public int pointToEvolve = 10;
    public int toEvolve = 0;
    public float evolveTime = 2f;

    public GameObject poseTrue;
    public GameObject poseFalse;
    public GameObject poseTimeOut;

    public Vector3 defaultPos = Vector3.zero;
    public Vector3 defaultScale = Vector3.one;
    public Vector3 playPos = new Vector3(0, -300, 0);
    public Vector3 playScale = new Vector3(0.6f, 0.6f, 0.6f);

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        if (ES2.Exists("levelEvolve"))
        {
            levelEvolve = ES2.Load<int>("levelEvolve");
        }
        if (ES2.Exists("toEvolve"))
        {
            toEvolve = ES2.Load<int>("toEvolve");
        }
    }

    /// <summary>Called on each correct answer: shows the happy pose and evolves at pointToEvolve.</summary>
    public void IncreaseToEvolve(int amount)
    {
        SetTrue(true);
        toEvolve += amount;
        if (toEvolve >= pointToEvolve)
        {
            SetEvolve();
        }
    }

    /// <summary>Evolves to the next form now (also the cheat button's shortcut).</summary>
    public void SetEvolve()
    {
        if (evolve)
        {
            return;
        }
        evolve = true;
        levelEvolve++;
        toEvolve = 0;
        SaveData();
        Manager_Evolve.Play_SoundEvolve();
        Controller_Achievement.instance.GetAchievement(levelEvolve, "evolve");
        StartCoroutine(EndEvolve());
    }

    IEnumerator EndEvolve()
    {
        yield return new WaitForSeconds(evolveTime);
        evolve = false;
    }

    public void SetTrue(bool isOn)
    {
        poseTrue.SetActive(isOn);
    }

    public void SetFalse(bool isOn)
    {
        poseFalse.SetActive(isOn);
    }

    public void SetTimeOut(bool isOn)
    {
        poseTimeOut.SetActive(isOn);
    }

    public void SetDefaultPosAndScale()
    {
        transform.localPosition = defaultPos;
        transform.localScale = defaultScale;
    }

    public void SetPlayPosAndScale()
    {
        transform.localPosition = playPos;
        transform.localScale = playScale;
    }

    public void SaveData()
    {
        ES2.Save(levelEvolve, "levelEvolve");
        ES2.Save(toEvolve, "toEvolve");
    }
}
