/*
 * Serializable character record holding display text, an evolve point count, and sprite and prefab
 * references that start empty.
 */
using UnityEngine;

[System.Serializable]
public class CharData {
	public int id;
	public string charName;
    public string charStory;
    public int evolvePoint;
    public Sprite charSprite;
	public GameObject charPrefab;

	public CharData(int myId)
	{
		this.id = myId;
		this.charName = "";
        this.charStory = "";
        this.charSprite = null;
		this.charPrefab = null;
	}
}
