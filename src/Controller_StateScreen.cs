/// <summary>
/// Broadcasts screen changes: Set_Screen raises the static CurrentScreenName event with the new
/// CurrentState, so at least one listener must be subscribed before it is called.
/// </summary>
public class Controller_StateScreen {

    // State Sreen
    public static event ScreenName CurrentScreenName;
    public static void Set_Screen(CurrentState screenName)
    {
        CurrentScreenName(screenName);
    }

    public enum CurrentState
    {
        STATE_HOME,
        STATE_PLAY,
        STATE_ENDSCREEN,
        OTHER,
        PowerUpScreen
    }

    public delegate void ScreenName(CurrentState screenName);
}
