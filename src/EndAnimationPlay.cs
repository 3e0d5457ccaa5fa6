using UnityEngine;

/// <summary>
/// The transition shown when a game ends.
/// </summary>
public class EndAnimationPlay : MonoBehaviour
{
    public GameObject transition;

    public void EndTransition()
    {
        transition.SetActive(true);
        iTween.PunchScale(transition, new Vector3(0.25f, 0.25f, 0.25f), 1f);
    }
}
