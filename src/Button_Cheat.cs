/*
 * During gameplay it marks the current answer correct and evolves the character. Otherwise it
 * advances to the next question. Both paths set the same label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_Cheat : MonoBehaviour {

	Text text;

	void Awake()
	{
		text = GetComponentInChildren<Text>();		
	}

	public void Do_Cheat()
	{
		if(QuestionsManager.instance.gamePlay)
		{
			QuestionsManager.instance.Cheat_CorrectAnswer();
			Character.instance.SetEvolve();		    
			text.text = "cheat evolve";
		}		
		else
		{
			QuestionsManager.instance.NextQuestion();
						text.text = "cheat evolve";
		}
	}	

}
