/*
 * Runs a five-second answer countdown shown on a slider and a text, calling
 * QuestionsManager.TimeOut whenever it reaches zero while gamePlay is true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimeLeft : MonoBehaviour {
	
	public static TimeLeft instance = null;
	
	public Slider sliderTime;
	public Text textTime;
	
	private float timeLeftCount = 5.0f;

	void Start () {
		sliderTime.minValue = 0;
		sliderTime.maxValue = timeLeftCount;
		sliderTime.value = sliderTime.maxValue;
		
		if(instance == null){
			instance = this;
		}
		
		textTime = GetComponentInChildren<Text> ();
		timeLeftCount = 5.0f;
		StartCoroutine(runTime());
	}
	
	void Update () {
		
	}

	IEnumerator runTime(){
		while(QuestionsManager.instance.gamePlay){
			textTime.text = string.Empty + timeLeftCount;
			// Each 0.1-second tick lowers the count; the text shows it truncated, so 4.7 reads as
			// 4.
			do {
				yield return new WaitForSeconds (0.1f); 
				timeLeftCount -= 0.1f;
				textTime.text = string.Empty + (int)timeLeftCount;
				ChangeSliderValue();
			}
			while(timeLeftCount > 0);

			QuestionsManager.instance.TimeOut();
		}
		yield break;
	}
	
	public void ResetRunTime(){
		timeLeftCount = 5.0f;
		textTime.text = "0";
		StartCoroutine(runTime());
	}
	
	/// <summary>
	/// Stops every coroutine on this component, which halts runTime.
	/// </summary>
	public void StopRunTime() {
		StopAllCoroutines();
	}
	
	void ChangeSliderValue () {
		sliderTime.value = timeLeftCount;
	}
}
