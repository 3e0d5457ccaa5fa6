/*
 * Shows the classroom background only while the power-up screen is current. It listens to
 * Controller_StateScreen's static screen-change event while enabled and toggles the object on each
 * change.
 */
using UnityEngine;

public class Background_ClassRoom : MonoBehaviour {

    public GameObject background_ClassRoom_obj;

	// Use this for initialization
    private void OnEnable()
    {
        Controller_StateScreen.CurrentScreenName += new Controller_StateScreen.ScreenName(currentScreenName);            
    }

    private void OnDisable()
    {
        // Unsubscribing on disable keeps the static event from calling into a disabled or
        // destroyed component.
        Controller_StateScreen.CurrentScreenName -= new Controller_StateScreen.ScreenName(currentScreenName);
    }

    private void currentScreenName(Controller_StateScreen.CurrentState screenName) 
    {
        if (screenName != Controller_StateScreen.CurrentState.PowerUpScreen) 
        {
            background_ClassRoom_obj.SetActive(false);
        }
        else
        {
            background_ClassRoom_obj.SetActive(true);
        }
    }

}
