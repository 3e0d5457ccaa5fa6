/*
 * Keeps a heart-regeneration countdown that survives app restarts. Start keeps a single persistent
 * instance, restores the saved countdown and the timestamp of the last save, then ticks once per
 * second and grants a heart through GameManager whenever the countdown reaches a multiple of
 * heartRegenRate. Pausing or quitting saves the countdown and current time and schedules a local
 * notification; resuming replays the time spent away against the saved countdown. The time left
 * until the next heart is shown on the textTimeToWait and Background_TimeWait objects, which are
 * found by name.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Fentaza.Framework;

public class TimeManager : MonoBehaviour
{
    public static TimeManager instance = null;
    DateTime currentDate;
    DateTime oldDate;
    private float timeToWait;
    
    // Use this for initialization
    void Start()
    {
        // Duplicates are destroyed before they touch PlayerPrefs; instance itself is only assigned
        // after loadTime has run.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        this.name = "TimeManager";

        if (PlayerPrefs.HasKey("sysString"))
        {
            loadTime();
        }
        else
        {
            // First launch: stores the current time and 5 hearts, so loadTime finds almost no
            // elapsed time.
            PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("heartToPlay", 5);
            loadTime();
        }
        DontDestroyOnLoad(gameObject);

        if (instance == null)
        {
            instance = this;
        }
        StartCoroutine(waitHeart());


    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator waitHeart()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            // At or above the cap the countdown is cleared instead of ticking.
            if (GameManager.instance.heartToPlay >= GameManager.instance.maxHeart)
            {
                timeToWait = 0;
                TextTimeToWait();
            }
            else
            {
                if (timeToWait > 0)
                {
                    timeToWait--;
                    TextTimeToWait();
                    // With heartRegenRate 300 and timeToWait 900, the ticks reaching 600, 300 and
                    // finally 0 each grant one heart.
                    if (timeToWait % GameManager.instance.heartRegenRate == 0)
                    {
                        VungleAdsController.instance.SetCanPopVungle();
                        setHeart(1);
                    }
                }
            }
        }
    }

    public void setTimeToWait(float time)
    {
        // Adds to the remaining countdown, so consecutive calls stack.
        timeToWait += time;
    }

    public void resetTimeToWait()
    {
        timeToWait = 0;
        GameObject.Find("textTimeToWait").GetComponent<Text>().text = string.Empty;
    }

    private void setHeart(int count)
    {
        GameManager.instance.SpawnNextHeart();
    }

    private void TextTimeToWait()
    {
        var time = (int)timeToWait;
        // Shows only the time left until the next heart: 650 seconds at rate 300 becomes 50 and is
        // shown as 0:50, while 305 becomes 5 and is shown as 0:05.
        time %= GameManager.instance.heartRegenRate;
        var minute = time / 60;
        var second = time % 60;

        // A zero remainder hides both the text and its background image.
        if (minute == 0 && second == 0)
        {
            GameObject.Find("textTimeToWait").GetComponent<Text>().text = string.Empty;
            GameObject.Find("Background_TimeWait").GetComponent<Image>().enabled = false;
        }
        else if (second < 10)
        {
            GameObject.Find("textTimeToWait").GetComponent<Text>().text = minute + ":0" + second;
            GameObject.Find("Background_TimeWait").GetComponent<Image>().enabled = true;
        }
        else
        {
            GameObject.Find("textTimeToWait").GetComponent<Text>().text = minute + ":" + second;
            GameObject.Find("Background_TimeWait").GetComponent<Image>().enabled = true;
        }
    }

    void OnApplicationQuit()
    {
        saveTime();
        if (timeToWait > 0)
        {
            // The notification receives the full remaining countdown in seconds, not just the time
            // to the next heart.
            LocalNotifications.instance.CallLocalNotifications(timeToWait);
        }
    }

    private void saveTime()
    {
        PlayerPrefs.SetFloat("timeToWait", timeToWait);
        PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
    }

    void loadTime()
    {
        // GetFloat returns 0 when nothing has been saved yet.
        timeToWait = (PlayerPrefs.GetFloat("timeToWait"));
        currentDate = System.DateTime.Now;

		if (!PlayerPrefs.HasKey ("sysString")) 
		{
			PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
			GameManager.instance.fullHeart ();
		}
        string loadSysString = PlayerPrefs.GetString("sysString");
        long loadTemp = Convert.ToInt64(loadSysString);
        DateTime oldDate = DateTime.FromBinary(loadTemp);

        // Rebuilds the total elapsed seconds; for example 1 day 2 h 3 min 4 s becomes 26 h, then
        // 1563 min, then 93784 s.
        var different = currentDate.Subtract(oldDate);
        var days = different.Days;
        var hours = different.Hours + (days * 24);
        var minute = different.Minutes + (hours * 60);
        var second = different.Seconds + (minute * 60);

        if (PlayerPrefs.GetInt("heartToPlay") < GameManager.instance.maxHeart)
        {
            // second now holds the countdown left after the time away; for example 900 saved with
            // 250 elapsed leaves 650.
            second = (int)timeToWait - second;
            // If the time away exceeded the whole countdown, all hearts are restored at once.
            if (second < 0)
            {
                timeToWait = 0;
                GameManager.instance.fullHeart();
            }
            else
            {
                if (timeToWait > second)
                {
                    // Replays the elapsed seconds one at a time so that each regen boundary
                    // crossed while away grants a heart; counting from 900 down to 650 crosses 600
                    // once.
                    do
                    {
                        timeToWait--;
                        if (timeToWait % GameManager.instance.heartRegenRate == 0)
                        {
                            VungleAdsController.instance.SetCanPopVungle();
                            setHeart(1);
                        }

                    } while (timeToWait > second);
                }
            }

        }
        else
        {
            timeToWait = 0;
            PlayerPrefs.SetInt("timeToWait", 0);
            GameManager.instance.fullHeart();
        }
    }



    private void OnApplicationPause(bool pauseStatus)
    {
        // A pause saves the same way a quit does; resuming recomputes the countdown from the saved
        // timestamp and cancels the scheduled notification.
        if (pauseStatus)
        {
            OnApplicationQuit();
        }
        else
        {
            loadTime();
            LocalNotifications.instance.CancelNotif();
        }
    }


}
