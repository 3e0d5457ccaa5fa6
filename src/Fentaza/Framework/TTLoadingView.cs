/*
 * Loading pop-up component that writes the given message into its text label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
  public class TTLoadingView : MonoBehaviour
  {
    public Text loadingText;

    public void SetMessage(string message)
    {
      loadingText.text = message;
    }
  }
}
