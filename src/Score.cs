/*
 * Shows a score panel with QuestionsManager's count of correct answers, kept as one static
 * instance; a fade coroutine dims panel and text, then hides the panel and restores the colors
 * captured in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	public GameObject ParentScore;
	public Text ScoreText;
	
	public static Score instance { get; private set; }
	
	private Vector4 DefaultImageColor;
	private Vector4 DefaultTextColor;
	
	private void Awake(){
		// A duplicate destroys its own GameObject so instance stays the first.
		if(instance != null && instance != this){
			Destroy (this.gameObject);
			return;
		}
		instance = this;
		DefaultImageColor = ParentScore.GetComponent<Image>().color;
		DefaultTextColor = ScoreText.GetComponent<Text>().color;
	}
	
	public void PopScore(){
		ParentScore.SetActive(true);
		ScoreText.text = string.Empty + QuestionsManager.instance.trueAnswer;
	}
	
	IEnumerator FadingText (Color color) {
		yield return new WaitForSeconds (2.0f);
		// From full alpha this takes ten 0.1 steps, about one second.
		while(color.a > 0.0f){
			color.a -= 0.1f;
			ParentScore.GetComponent<Image>().color = color;
			ScoreText.color = color;
			yield return new WaitForSeconds (0.1f);
		}
		ParentScore.SetActive(false);
		ParentScore.GetComponent<Image>().color = DefaultImageColor;
		ScoreText.color = DefaultTextColor;
		yield break;
	}
}
