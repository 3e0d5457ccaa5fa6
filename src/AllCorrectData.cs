/*
 * Serializable containers for correct-answer data: an outer record with an Id and a list of
 * CorrectData entries, each holding front and end text, extra text and a category.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AllCorrectData
{
    public int Id;
    /// <summary>
    /// The constructor does not create this list, so it stays null until assigned.
    /// </summary>
    public List<CorrectData> correctData; 
    
    public AllCorrectData(int myId)
    {
        this.Id = myId;
    }
}

[System.Serializable]
public class CorrectData
{
    public int Id;
    public string Front;
    public string End;
    public string AdditionalText;
    public int Category;
    
    public CorrectData(int myId)
    {
        this.Id = myId;
        this.Front = "";
        this.End = "";
        this.AdditionalText = "";
    }
}
