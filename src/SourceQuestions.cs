/*
 * Holds the quiz's question pools as a scene-wide singleton. Awake publishes the instance, and
 * Start parses the JSON text asset at Resources "Database/Questions" into TheQuestionsOld, leaving
 * TheQuestionsNew empty. RefreshPlayQuestions empties both lists and parses the asset again, so
 * entries are not duplicated.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;


public class SourceQuestions : MonoBehaviour {

    private static SourceQuestions _instance;
    public List<Questions> TheQuestionsOld = new List<Questions>(0);
    public List<Questions> TheQuestionsNew = new List<Questions>(0);
    
   
    public int maxQuestion;

    public void RefreshPlayQuestions ()
    {
        TheQuestionsOld.Clear();
        TheQuestionsNew.Clear();
        PlayQuestion();
        
    }

    public static SourceQuestions instance
    {
        get
        {
            return _instance;
        }
    }

    void Start () {

        PlayQuestion();
	}

    public void PlayQuestion ()

    {

        string locationAsset = "Database/Questions";
        InitItemData(locationAsset);

    }

	// Update is called once per frame
	void Update () {
		
	}

    void Awake()
    {
        _instance = this;
    }

    void InitItemData(string location_Asset)
    {
        TextAsset json_asset = Resources.Load<TextAsset>(location_Asset);
        LoadQuestionsFromJSON(json_asset.text);
    }
    /// <summary>
    /// Each element must have id, questions, tag and additionalText; maxQuestion is set to the
    /// element count.
    /// </summary>
    void LoadQuestionsFromJSON(string json)
       
    {
        JsonData data = JsonMapper.ToObject(json);

        maxQuestion = data.Count;
        for (int i = 0; i < data.Count; ++i)

        {
            TheQuestionsOld.Add(new Questions(){
				id = (int)data[i]["id"],
				questions = (string)data[i]["questions"],
				tag = (string)data[i]["tag"],
				additionalText = (string)data[i]["additionalText"]
			});
        }
    }

   
   
}
