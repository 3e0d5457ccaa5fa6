/*
 * Render takes the saved list and fills the form with the first address. After that, edits live
 * only in the input fields until Submit. On Submit, FormAddress copies the fields onto a clone of
 * the selection, and the selection's state decides which event fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	/// <summary>
	/// Picks the shipping address: the form shows the selected saved address (Next moves through
	/// them, New starts an empty one). Submit sends the selected address as is, or edited
	/// (update and submit), or a new one (create and submit); Delete removes the selected one.
	/// </summary>
	public class UIAddressContentCard : MonoBehaviour
	{
		public Text itemName;
		public InputField address1;
		public InputField address2;
		public InputField city;
		public InputField state;
		public InputField postcode;
		public InputField phone;
		public UICountryDropdown country;
		public Button nextAddressButton;
		public Button newAddressButton;
		public Button deleteButton;
		public Button submitButton;

		public event Action<TTAddressModel> onSubmitClickedEvent;
		public event Action<TTAddressModel> onUpdateAndSubmitClickedEvent;
		public event Action<TTAddressModel> onCreateAndSubmitClickedEvent;
		public event Action<TTAddressModel> onDeleteClickedEvent;

		/// <summary>
		/// Never null, because SetAddresses replaces a null list with an empty one, so Next can
		/// always read Count.
		/// </summary>
		private List<TTAddressModel> _addresses = new List<TTAddressModel>();
		/// <summary>
		/// A null selection means the form holds a new address. It disables Delete and makes Submit
		/// raise the create event.
		/// </summary>
		private TTAddressModel _selected;

		/// <summary>
		/// Listeners are added here and removed in OnDisable, so enabling the card again does not
		/// attach them twice.
		/// </summary>
		void OnEnable()
		{
			nextAddressButton.onClick.AddListener(OnNextAddressClick);
			newAddressButton.onClick.AddListener(OnNewAddressClick);
			deleteButton.onClick.AddListener(OnDeleteClick);
			submitButton.onClick.AddListener(OnSubmitClick);
		}

		void OnDisable()
		{
			nextAddressButton.onClick.RemoveListener(OnNextAddressClick);
			newAddressButton.onClick.RemoveListener(OnNewAddressClick);
			deleteButton.onClick.RemoveListener(OnDeleteClick);
			submitButton.onClick.RemoveListener(OnSubmitClick);
		}

		public void Render(List<TTAddressModel> addressList, TTRewardItemModel rewardItem)
		{
			itemName.text = rewardItem.RewardInfo.Name;
			SetAddresses(addressList);
		}

		public void Render(List<TTAddressModel> addressList, TTRewardTransactionModel rewardTransaction)
		{
			itemName.text = rewardTransaction.RewardInfo.Name;
			SetAddresses(addressList);
		}

		private void SetAddresses(List<TTAddressModel> addressList)
		{
			_addresses = addressList ?? new List<TTAddressModel>();
			// Runs before Select, which may set SelectedCountry from the address's country code.
			country.LoadCountry();
			Select(_addresses.Count > 0 ? _addresses[0] : null);
		}

		private void Select(TTAddressModel address)
		{
			_selected = address;
			address1.text = address != null ? address.address1 : string.Empty;
			address2.text = address != null ? address.address2 : string.Empty;
			city.text = address != null ? address.city : string.Empty;
			state.text = address != null ? address.state : string.Empty;
			postcode.text = address != null ? address.postcode : string.Empty;
			phone.text = address != null ? address.phone : string.Empty;
			// With no address, or no country code, the dropdown keeps its previous choice, so a
			// New form starts on the last country shown.
			if (address != null && !string.IsNullOrEmpty(address.country)) {
				country.SelectedCountry = address.country.ToCountry();
			}
			deleteButton.interactable = address != null;
		}

		private TTAddressModel FormAddress()
		{
			// Cloning keeps any fields the form does not show and leaves _selected untouched, so
			// Submit can compare the edited copy with it.
			TTAddressModel address = _selected != null ? _selected.Clone() : new TTAddressModel();
			address.address1 = address1.text;
			address.address2 = address2.text;
			address.city = city.text;
			address.state = state.text;
			address.postcode = postcode.text;
			address.phone = phone.text;
			// When no country is picked, the address gets an empty code.
			address.country = country.SelectedCountry != null ? country.SelectedCountry.Code : string.Empty;
			return address;
		}

		private void OnNextAddressClick()
		{
			if (_addresses.Count == 0) return;
			// After New, the selection is null, so IndexOf gives -1 and Next goes to index 0. With
			// three addresses on index 2, (2 + 1) % 3 = 0 wraps back to the first.
			int index = _addresses.IndexOf(_selected);
			Select(_addresses[(index + 1) % _addresses.Count]);
		}

		private void OnNewAddressClick()
		{
			Select(null);
		}

		private void OnDeleteClick()
		{
			// Only raises the event. The card's list and form stay as they are until a later
			// Render.
			if (_selected != null && onDeleteClickedEvent != null) onDeleteClickedEvent(_selected);
		}

		private void OnSubmitClick()
		{
			TTAddressModel address = FormAddress();
			// A missing selection creates. A form that differs from the selection by Equals
			// updates. Otherwise the untouched selection itself is submitted.
			if (_selected == null) {
				if (onCreateAndSubmitClickedEvent != null) onCreateAndSubmitClickedEvent(address);
			} else if (!address.Equals(_selected)) {
				if (onUpdateAndSubmitClickedEvent != null) onUpdateAndSubmitClickedEvent(address);
			} else {
				if (onSubmitClickedEvent != null) onSubmitClickedEvent(_selected);
			}
		}
	}
}
