/*
 * Wraps a Unity Button and its label, raising onClickedEvent with this instance so one handler can
 * tell buttons apart. The click listener is added in OnEnable and removed in OnDisable, so a
 * disabled button forwards nothing and re-enabling does not register twice.
 */
using System;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework{
    public class UIButton : MonoBehaviour
    {
        public Button button;
        public Text buttonText;

        public event Action<UIButton> onClickedEvent;

        public string text {
            get {
                return buttonText.text;
            }
            set {
                buttonText.text = value;
            }
        }

        void OnEnable() {
            button.onClick.AddListener(OnClick);
        }

        void OnDisable() {
            button.onClick.RemoveListener(OnClick);
        }

        void OnClick() {
            if (onClickedEvent != null)
                onClickedEvent(this);
        }
    }
}
