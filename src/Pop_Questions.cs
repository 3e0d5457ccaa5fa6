using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// "Formula" questions: a statement is built from the Front of one fact and the End of the same
/// fact (true) or of another one (false). QuestionsManager switches this path off for now.
/// </summary>
public class Pop_Questions : MonoBehaviour
{
    public static Pop_Questions instance = null;

    public Text TextQuestions;
    public List<CorrectData> correctData = new List<CorrectData>();
    public string tagTrue = "True";
    public string tagFalse = "False";

    string tagQuestions;
    string correctStatement;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void DoRandomQuestions()
    {
        CorrectData fact = correctData[Random.Range(0, correctData.Count)];
        // Half the time the statement keeps its own end (true), else it borrows another fact's end.
        CorrectData other = Random.Range(0, 2) == 0 ? fact : correctData[Random.Range(0, correctData.Count)];
        if (other.End == fact.End)
        {
            tagQuestions = tagTrue;
            correctStatement = fact.AdditionalText;
        }
        else
        {
            tagQuestions = tagFalse;
            correctStatement = fact.Front + " " + fact.End;
        }
        TextQuestions.text = fact.Front + " " + other.End;
    }

    public string GetTagQuestions()
    {
        return tagQuestions;
    }

    public string GetCorrectStatement()
    {
        return correctStatement;
    }
}
