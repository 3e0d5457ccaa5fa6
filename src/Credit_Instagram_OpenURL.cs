using UnityEngine;
using UnityEngine.UI;
using ES2Internal;
using DG.Tweening;

public class Credit_Instagram_OpenURL : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The label keeps the full name, including that first character.
        gameObject.GetComponentInChildren<Text>().text = transform.name;
    }

    //Opens the instagram URL for the user, used in the Credits Button list
    public void Button_CreditName()
    {

        // Drops the leading character of the object name; an empty name throws here.
        string username = transform.name.Substring(1);
        Application.OpenURL("https://instagram.com/" + username);

    }
}
