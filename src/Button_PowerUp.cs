/*
 * Each time the object is enabled, it plays a one-second iTween punch-scale of 0.2 on x and y.
 */
using UnityEngine;

public class Button_PowerUp : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		iTween.PunchScale (this.gameObject, iTween.Hash ("x",0.2f,"y",0.2f,"time",1));		
	}

    void OnDisable () {
        
	}
	
}
