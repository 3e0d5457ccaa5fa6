/*
 * Plays a short iTween scale punch each time the object is enabled.
 */
using UnityEngine;

public class UpdateButton : MonoBehaviour
{

    void OnEnable()
    {
        iTween.PunchScale(gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f));
    }
}
