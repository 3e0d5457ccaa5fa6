using UnityEngine;

/// <summary>
/// Back button of the update screen; after an applied update (UpdatePlayerIO.LetsDoUpdate) it
/// also hides the update button, whose packs are now in use.
/// </summary>
public class Button_Back : MonoBehaviour
{
    public enum STATE_BACK
    {
        DEFAULT,
        AFTER_UPDATE
    }

    public static STATE_BACK CurrentState = STATE_BACK.DEFAULT;

    public GameObject panel;

    public void Do_Back()
    {
        if (CurrentState == STATE_BACK.AFTER_UPDATE)
        {
            UpdatePlayerIO.instance.ButtonUpdate.SetActive(false);
        }
        CurrentState = STATE_BACK.DEFAULT;
        panel.SetActive(false);
    }
}
