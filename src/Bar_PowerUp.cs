/*
 * Keeps a static reference to the first instance. It collects the Images on this object and its
 * children as power-up slots, filling one by making it opaque or clearing all by making them
 * transparent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Bar_PowerUp : MonoBehaviour {

	public static Bar_PowerUp _instance = null;
	public List<Image> PowerUp_Fill = new List<Image>();

    void Awake()
    {
		if(_instance == null)
		{
			_instance = this;			
		}

		foreach(Image t in this.GetComponentsInChildren<Image>())
		{
			PowerUp_Fill.Add(t);
		}
	}

	// Use this for initialization
	void Start () {
	
	}

	public static void Fill_PowerUp_Obj(int ID)
	{
		// IDs at or past the slot count are ignored.
		if(ID < _instance.PowerUp_Fill.Count)
		_instance.PowerUp_Fill[ID].color = new Vector4(1,1,1,1);
	}

	public void Clear_PowerUp_Obj()
	{
		foreach(Image t in _instance.PowerUp_Fill)
		{
			t.color = new Vector4(1,1,1,0);
		}
	}
}
