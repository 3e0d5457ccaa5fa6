using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	/// <summary>
	/// A tab of the reward header. Active: the current tab; InActive: another tab that can be
	/// opened; Unused: not available (logged out, or inside the redeem/claim flow).
	/// </summary>
	public class UIRewardNavigationButton : MonoBehaviour
	{
		public enum ButtonState { Active, InActive, Unused }

		public Button button;
		public GameObject activeState;
		public GameObject inActiveState;
		public GameObject unusedState;

		public event Action OnClickEvent;

		private ButtonState _state;

		public ButtonState State
		{
			set
			{
				_state = value;
				activeState.SetActive(_state == ButtonState.Active);
				inActiveState.SetActive(_state == ButtonState.InActive);
				unusedState.SetActive(_state == ButtonState.Unused);
				button.interactable = _state == ButtonState.InActive;
			}
		}

		void OnEnable()
		{
			button.onClick.AddListener(OnButtonClick);
		}

		void OnDisable()
		{
			button.onClick.RemoveListener(OnButtonClick);
		}

		private void OnButtonClick()
		{
			if (OnClickEvent != null) OnClickEvent();
		}
	}
}
