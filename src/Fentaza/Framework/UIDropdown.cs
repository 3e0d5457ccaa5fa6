/*
 * Dropdown whose value is the main button's text. Toggling isShown shows or hides the sub-button
 * group and moves it to the last sibling, so it draws over its siblings. Assigning
 * dropdownStringValue always updates the text. It raises onValueChangedEvent only when the value
 * differs from the last one seen. Main, sub-button and blocker presses each flip the visibility.
 */
using System;
using UnityEngine;
using Fentaza.Framework;
using UnityEngine.UI;

namespace Fentaza.Framework {
    public class UIDropdown : MonoBehaviour {
        public GameObject subButtonGroup;
        public UIButtonDropdown mainButton;
        public UIButtonDropdown defaultValue;

        public Canvas canvas;

        public delegate void ValueChangeHandler(string newValue);
        public event ValueChangeHandler onValueChangedEvent;

        private bool _isShown = false;
        private string oldStringValue = string.Empty;

        public string dropdownStringValue {
            get {
                return mainButton.Text;
            }
            set {
                mainButton.Text = value;
                // value.Equals throws on null. Reassigning the current value updates the text but
                // fires no event.
                if (!value.Equals(oldStringValue)) {
                    oldStringValue = value;
                    if (onValueChangedEvent != null) {
                        onValueChangedEvent(value);
                    }
                }
            }
        }

        private bool isShown {
            get {
                return _isShown;
            }
            set {
                _isShown = value;
                subButtonGroup.SetActive(value);
                // Moving the group to the end of the sibling order makes it render above the other
                // children of its parent.
                subButtonGroup.transform.SetAsLastSibling();
            }
        }
        void Awake() {
            // oldStringValue is assigned first, so the setter sees an equal value and no change
            // event fires at startup.
            dropdownStringValue = oldStringValue = defaultValue.Text;
        }
            
        void OnEnable() {
            // Starts collapsed every time the object is enabled.
            isShown = false;
        }

        public void OnMainButtonPressed() {
            isShown = !isShown;
            canvas.enabled = false;
            canvas.enabled = true;
        }

        /// <summary>
        /// Toggles visibility, which closes the open list, then applies the picked text and fires
        /// the change event if it differs.
        /// </summary>
        public void OnSubButtonPressed(UIButtonDropdown buttonDropdown) {
            isShown = !isShown;
            dropdownStringValue = buttonDropdown.Text;

        }

        public void OnBlockerClicked() {
            isShown = !isShown;
        }
    }
}
