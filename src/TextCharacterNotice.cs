/*
 * Shows a notice frame telling how many more correct answers the Character needs to evolve.
 * ShowNotice lets one notice through at a time via canShow; PopNoticeText finds or creates the
 * frame, resets its look and text, and either fades it or reopens canShow at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextCharacterNotice : MonoBehaviour
{
	public static TextCharacterNotice instance = null;	
	public GameObject textNotice;
	public bool CanFade = false;
	public GameObject textToNoticeCharacterEvolve;
	
	bool canShow = true;
	
	void OnEnable ()
	{
	}
	
	void OnDisable ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		if (instance == null) {
			instance = this;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

		
	public void PopNoticeText(Vector3 pos) {
		// The frame is reused: a cached reference first, then a scene object with the name set
		// below, and only otherwise a new copy of the textNotice prefab.
		if(textToNoticeCharacterEvolve == null){
			if(GameObject.Find("FrameNoticeCharacterEvolve") == null){
				textToNoticeCharacterEvolve = Instantiate (textNotice) as GameObject;
			}else {
				textToNoticeCharacterEvolve = GameObject.Find("FrameNoticeCharacterEvolve").gameObject;
			}
		}
		textToNoticeCharacterEvolve.SetActive(true);
		iTween.PunchScale(textToNoticeCharacterEvolve.gameObject,new Vector3(0.25f,0.25f,0.25f),1f);
		// Full alpha is restored because an earlier fade leaves it at or below zero.
		textToNoticeCharacterEvolve.GetComponent<Image>().color = new Vector4(1,1,1,1);
		textToNoticeCharacterEvolve.GetComponentInChildren<Text>().color = new Vector4(1,1,1,1);
		textToNoticeCharacterEvolve.transform.name = "FrameNoticeCharacterEvolve";
		textToNoticeCharacterEvolve.transform.localScale = new Vector3(1f,1f,1f);
		
		SetTextNotice(textToNoticeCharacterEvolve.GetComponentInChildren<Text>());
		
		if(CanFade){
			StartCoroutine(FadingText(textToNoticeCharacterEvolve.GetComponent<Image>().color));
		} else {
			canShow = true;
		}
	}
	
	void SetTextNotice (Text notice){
		if(Application.loadedLevelName == "play"){
			notice.alignment = TextAnchor.MiddleLeft;
		}
		
		// For example pointToEvolve 5 and toEvolve 3 give 2, shown as the count followed by the
		// sentence; zero or less shows the fixed message instead.
		int remaining = Character.instance.pointToEvolve - Character.instance.toEvolve;
		string text = string.Empty;
		
		if(remaining <= 0){
			text = "KAMU HEBAT !";
			notice.text = text;
		} else {
			text = " JAWABAN BENAR UNTUK BERUBAH.";
			notice.text = remaining + text;
		}
		
	}
	
	public void ShowNotice (){
		print("gameplay : " +  QuestionsManager.instance.gamePlay);
		if (canShow) {
			canShow = false;



			if (QuestionsManager.instance.gamePlay) {
				PopNoticeText (new Vector3 (0f, -200f, 0f));
			} else if (!QuestionsManager.instance.gamePlay) {
				PopNoticeText (new Vector3 (0f, -500f, 0f));
			}
		
		}
	}
	
	IEnumerator FadingText (Color color) {
		// Only the home scene fades; elsewhere canShow reopens right away and the frame stays
		// visible.
		if(Application.loadedLevelName == "home"){
			yield return new WaitForSeconds (1.5f);
			while(color.a > 0.0f){
				color.a -= 0.1f;
				textToNoticeCharacterEvolve.GetComponent<Image>().color = color;
				textToNoticeCharacterEvolve.GetComponentInChildren<Text>().color = color;
				yield return new WaitForSeconds (0.1f);
			}
		
			canShow = true;
		}
		
		canShow = true;
		yield break;
	}
}
