/*
 * Plain data holders for quiz questions: Questions, which the update code writes to and reads back
 * from JSON, and the serializable QuestionsData, whose text fields start empty.
 */
using UnityEngine;
using System;

public class Questions
{
    public int id;
    public string questions;
    public string tag;
    public string additionalText;

    /// <summary>
    /// Only the text fields are initialized; id keeps its default of 0.
    /// </summary>
    public Questions()
    {
        questions = "";
        tag = "";
        additionalText = "";
    }
}

[System.Serializable]
public class QuestionsData
{
    public int Id;
    public string TagFront;
    public string TheQuestions;
    public string TagEnd;
    
    public QuestionsData(int myId)
    {
        this.Id = myId;
        this.TagFront = "";
        this.TheQuestions = "";
        this.TagEnd = "";
    }
}
