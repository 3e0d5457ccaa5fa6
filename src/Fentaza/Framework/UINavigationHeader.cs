/*
 * Finds a Button among itself and its children in Awake and, while enabled, relays its clicks as
 * OnBackButtonClick. SetTitle writes text directly to the title label.
 */
using System;
using UnityEngine;
using Fentaza.Framework;
using UnityEngine.UI;

namespace Fentaza.Framework {
    public class UINavigationHeader : MonoBehaviour
    {
        public string title = "Title";
        public Text titleText;

        private Button buttonBack;

        public event Action OnBackButtonClick;

        void Awake() {
            // GetComponentInChildren also searches this object and returns the first Button found;
            // with none, OnEnable would throw.
            buttonBack = GetComponentInChildren<Button>();
        }

        void OnEnable() {
            // Paired with the removal in OnDisable, so the listener is registered once per enable.
            buttonBack.onClick.AddListener(OnButtonBackClicked);
        }

        void OnDisable() {
            buttonBack.onClick.RemoveListener(OnButtonBackClicked);
        }

        public void SetTitle(string value) {
            titleText.text = value;
        }

        void OnButtonBackClicked() {
            if (OnBackButtonClick != null)
                OnBackButtonClick();
        }
    }
}
