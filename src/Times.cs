/*
 * Runs a 10-second on-screen countdown for each question while QuestionsManager reports gameplay,
 * calls TimeOut each time it reaches zero, and then starts again at the current value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class Times : MonoBehaviour
{

    public Text textTime;
	int time;

    public static Times instance = null;

	// Use this for initialization
	void Start () 
	{
        if (instance == null)
        {
            instance = this;
        }
        textTime = GetComponent<Text>();
        time = 10;
        StartCoroutine(runTime());
	}

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator runTime()
    {
        while (QuestionsManager.instance.gamePlay)
        {
            textTime.text = ""+time;
            // Each second is shown after its wait, so the text reads 10, 9 and so on down to 0
            // before TimeOut is called.
            do
            {
                yield return new WaitForSeconds(1);
                time--;
                textTime.text = "" + time;
            } while (time > 0);
            QuestionsManager.instance.TimeOut();
        }
    }

    public void ResetRunTime()
    {
        // Resets the count to 10 and starts another runTime coroutine.
        time = 10;
        StartCoroutine(runTime());
    }

    public void StopRunTime()
    {
        // Stops every coroutine on this component, which includes any running countdown.
        StopAllCoroutines();
    }
}
