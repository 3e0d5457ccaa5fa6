/*
 * Pairs an InputField with an error label. text proxies the field. ShowError shows the label with
 * a message, ShowCorrect hides it, and Clear empties the field and hides the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TTInputField : MonoBehaviour {
    public InputField inputField;
    public Text errorText;
    public string text {
        get {
            return inputField.text;
        }
        set {
            inputField.text = value;
        }
    }

    public void ShowError(string message) {
        errorText.enabled = true;
        errorText.text = message;
    }

    public void ShowCorrect() {
        errorText.enabled = false;
    }

    public void Clear() {
        text = string.Empty;
        errorText.enabled = false;
    }
}
