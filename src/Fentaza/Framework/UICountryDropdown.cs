/*
 * Builds a country dropdown from a JSON TextAsset in Resources, parsed with LitJson into TTCountry
 * entries. LoadCountry spawns one pooled button per country under parentRectTransform and selects
 * the first entry. A click on a sub-button maps that button's string back to a country by name and
 * assigns SelectedCountry. Doing so updates the main button's text, raises onValueChange with the
 * country code, and hides the list. Clicks on the blocker button close the open list. isShown
 * records whether the list is visible. LoadCountry must run before any click, because _countryList
 * is only assigned there.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Fentaza.Framework;
using System.Linq;
using LitJson;
using UnityEngine.UI;

namespace Fentaza.Framework {
    public class UICountryDropdown : MonoBehaviour {

        /// <summary>
        /// Holds the spawned buttons so RecycleAll can return them to the pool and unhook their
        /// handlers.
        /// </summary>
        List<UIButtonDropdown> subButtons = new List<UIButtonDropdown>(); 

        public Button blockerButton;
        public UIButtonDropdown mainButton;
        public UIButtonDropdown subButtonPrefab;
        public RectTransform parentRectTransform;
        public GameObject subButtonScroll;

        private List<TTCountry> _countryList;
        private bool isShown;

        private TTCountry _selectedCountry;
        private const string resourcePathName = "countryISO";
  
        public event Action<string> onValueChange;

        public TTCountry SelectedCountry
        {
            get {
                return _selectedCountry;
            }

            set {
                _selectedCountry = value;
                // The setter dereferences the value, so assigning null throws.
                mainButton.Text = _selectedCountry.Name;

                // Dispatch value changed event
                if (onValueChange != null) {
                    onValueChange(_selectedCountry.Code);
                }
            }
        }


        void Awake() {
            // The prefab is pooled before LoadCountry spawns from it, and it is deactivated so the
            // template itself does not show.
            subButtonPrefab.CreatePool();
            subButtonPrefab.gameObject.SetActive(false);
        }

        void OnEnable() {
            // The flag is reset on enable, but the scroll and blocker objects keep their current
            // active state.
            isShown = false;
            blockerButton.onClick.AddListener(OnBlockerButtonClick);

            mainButton.onButtonClickEvent += OnMainButtonClick;
        }

        void OnDisable() {
            blockerButton.onClick.RemoveListener(OnBlockerButtonClick);

            mainButton.onButtonClickEvent -= OnMainButtonClick;
        }
            
        public void LoadCountry()
        {
            // Recycle Shown Button before close
            if (subButtons.Count > 0) {
                // Reloading first recycles the previous buttons, so repeated calls do not
                // duplicate the list or its handlers.
                RecycleAll();
            }

            var body = Resources.Load<TextAsset>(resourcePathName).text;
            _countryList = JsonMapper.ToObject<List<TTCountry>>(body);

            for (int i = 0; i < _countryList.Count; i++) {
                var spawnItem = subButtonPrefab.Spawn();
                spawnItem.gameObject.SetActive(true);
                spawnItem.transform.SetParent(parentRectTransform);
                spawnItem.transform.localScale = Vector3.one;

                // Subscribed on spawn and unsubscribed in RecycleAll, so a recycled button stops
                // driving this dropdown.
                spawnItem.onButtonClickEvent += OnSubButtonClick;
                subButtons.Add(spawnItem);
                spawnItem.Text = _countryList[i].Name;

            }

            // Defaults to the first parsed country. An empty JSON list would throw here.
            SelectedCountry = _countryList[0];

            HideSubButtons();
        }

        public void RecycleAll() {
            for (int i = 0; i < subButtons.Count; i++) {
                subButtons[i].Recycle();
                // Handlers are removed as each button is recycled, before the list is cleared.
                subButtons[i].onButtonClickEvent -= OnSubButtonClick;
            }

            subButtons.Clear();
        }

        void OnBlockerButtonClick() {
            if (isShown) {
                HideSubButtons();
            }
        }

        /// <summary>
        /// While the list is open, the main button's string goes through the same name lookup as a
        /// sub-button click. It reselects that country and closes the list; when the list is
        /// closed, the click opens it.
        /// </summary>
        public void OnMainButtonClick(string ansValue) {
            if (isShown) {
                OnSubButtonClick(ansValue);
            } else {
                ShowSubButons();
            }
        }

        public void OnSubButtonClick(string countryValue) {
            // Single throws unless exactly one country's Name matches. Lookup is by display name,
            // so two countries with the same name would fail.
            SelectedCountry = _countryList.Single((TTCountry item) => {
                return item.Name.Equals(countryValue);
            });

            HideSubButtons();
        }


        public void ShowSubButons() {
            this.subButtonScroll.SetActive(true);
            blockerButton.gameObject.SetActive(true);
            isShown = true;
        }

        /// <summary>
        /// Hides the scroll view and blocker together, so clicks outside stop being caught once the
        /// list is closed.
        /// </summary>
        public void HideSubButtons() {
            this.subButtonScroll.SetActive(false);
            blockerButton.gameObject.SetActive(false);
            isShown = false;
        }
    }
}
