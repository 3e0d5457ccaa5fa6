using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Progress bar of the question update: its maximum is the number of questions downloaded, and it
/// fills up when the player applies the update.
/// </summary>
public class Controller_DownloadData : MonoBehaviour
{
    public static Controller_DownloadData instance = null;

    public Slider progressBar;
    public float fillTime = 1f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SettingMaxValue(int max)
    {
        progressBar.minValue = 0;
        progressBar.maxValue = max;
        progressBar.value = 0;
    }

    public void DoProgressBar()
    {
        StartCoroutine(Fill());
    }

    IEnumerator Fill()
    {
        for (float t = 0; t < fillTime; t += Time.deltaTime)
        {
            progressBar.value = progressBar.maxValue * t / fillTime;
            yield return null;
        }
        progressBar.value = progressBar.maxValue;
    }
}
