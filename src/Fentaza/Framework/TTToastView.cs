/*
 * Toast component that shows one message and calls onClicked, when set, on a button click; the
 * listener is attached in OnEnable and removed in OnDisable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
  public class TTToastView : MonoBehaviour
  {
    public System.Action onClicked;

    public Button button;
    public Text messageText;

    void OnEnable()
    {
      button.onClick.AddListener (OnOKClicked);
    }

    void OnDisable()
    {
      button.onClick.RemoveListener (OnOKClicked);
    }

    public void SetMessage(string message = "Info!")
    {
      messageText.text = message;
    }

    // Event
    private void OnOKClicked()
    {
      if (onClicked != null)
        onClicked ();
    }
  }
}
