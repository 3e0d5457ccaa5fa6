/*
 * Serializable achievement rule: an ID, a numeric threshold, and the key used to unlock it.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class AchieveClass
{
    public string ID;
    public int condition;
    public string achivementKey;

    public AchieveClass(string myId)
    {
        this.ID = myId;
        this.condition = 0;
        this.achivementKey = string.Empty;
    }
}
