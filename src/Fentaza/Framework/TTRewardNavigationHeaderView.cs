/*
 * Header bar of the reward screens that shows the game name, the player's credits and the
 * navigation buttons, and re-exposes their clicks as C# events. Three write-only properties store
 * state and rerender: ViewState and LoginState redraw everything, while Credits redraws only the
 * credit label. Button states are first set from login (InActive when logged in, Unused otherwise)
 * and then overridden for the current screen. The Escape key raises the same back event as the
 * back button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Fentaza.Framework
{
	public class TTRewardNavigationHeaderView : MonoBehaviour
	{
		public Text gameName;
		public Text playerCredits;

		public Button backButton;
		public UIRewardNavigationButton catalogueButton;
		public UIRewardNavigationButton playerProfileButton;
		public UIRewardNavigationButton historyButton;
		/// <summary>
		/// Shown only when logged out; RenderButtons hides it once LoginState is true.
		/// </summary>
		public Button loginButton;

		public event Action OnBackClickedEvent;
		public event Action OnCatalogueClickedEvent;
		public event Action OnPlayerProfileClickedEvent;
		public event Action OnHistoryClickedEvent;
		public event Action OnLoginClickedEvent;

		/// <summary>
		/// Last screen state set through ViewState; it holds the enum's default value until the
		/// property is set.
		/// </summary>
		private RewardViewState _rewardViewState;
		private bool _isLogin;
		private int _credits;

		public RewardViewState ViewState
		{
			set
			{
				_rewardViewState = value;
				Render();
			}
		}

		public bool LoginState
		{
			set
			{
				_isLogin = value;
				Render();
			}
		}

		public int Credits
		{ 
			set
			{
				_credits = value;
				RenderPlayerCredits();
			}
		}

		void OnEnable()
		{
			backButton.onClick.AddListener(OnBackButtonClicked);
			catalogueButton.OnClickEvent += OnCatalogueButtonClicked;
			playerProfileButton.OnClickEvent += OnPlayerProfileClicked;
			historyButton.OnClickEvent += OnHistoryClicked;
			loginButton.onClick.AddListener(OnLoginClicked);
		}

		void OnDisable()
		{
			backButton.onClick.RemoveListener(OnBackButtonClicked);
			catalogueButton.OnClickEvent -= OnCatalogueButtonClicked;
			playerProfileButton.OnClickEvent -= OnPlayerProfileClicked;
			historyButton.OnClickEvent -= OnHistoryClicked;
			loginButton.onClick.RemoveListener(OnLoginClicked);
		}

		/// <summary>
		/// Each relay checks for null so that a click with no subscriber does not throw a
		/// NullReferenceException.
		/// </summary>
		private void OnHistoryClicked()
		{
			if(OnHistoryClickedEvent != null)
				OnHistoryClickedEvent();
		}

		private void OnPlayerProfileClicked()
		{
			if(OnPlayerProfileClickedEvent != null)
				OnPlayerProfileClickedEvent();
		}

		private void OnCatalogueButtonClicked()
		{
			if(OnCatalogueClickedEvent != null)
				OnCatalogueClickedEvent();
		}

		private void OnBackButtonClicked()
		{
			if(OnBackClickedEvent != null)
				OnBackClickedEvent();
		}

		private void OnLoginClicked()
		{
			Debug.Log("Login CLicked");
			if(OnLoginClickedEvent != null)
				OnLoginClickedEvent();
		}

		public void Render()
		{
			RenderButtons();
			RenderGameName();
			RenderPlayerCredits();
		}


		private void RenderPlayerCredits()
		{
			// Credits are hidden when logged out, and also on the survey and claim screens when
			// logged in.
			if(!_isLogin)
			{
				playerCredits.gameObject.SetActive(false);
			}
			else
			{
				switch(_rewardViewState)
				{
				case RewardViewState.Survey:
				case RewardViewState.Claim:
					playerCredits.gameObject.SetActive(false);
					break;
				default:
					playerCredits.gameObject.SetActive(true);
					// For example, 250 credits are shown as "250 p".
					playerCredits.text = string.Format("{0} p",_credits);
					break;
				}
			}
		}

		private void RenderGameName()
		{
			// On the four flow screens the label shows the enum name itself, for example "Redeem";
			// on every other screen it is hidden.
			switch(_rewardViewState)
			{
			case RewardViewState.Redeem:
			case RewardViewState.Survey:
			case RewardViewState.Claim:
			case RewardViewState.Address:
				gameName.gameObject.SetActive(true);
				gameName.text = _rewardViewState.ToString();
				break;
			default:
				gameName.gameObject.SetActive(false);
				break;
			}
		}

		private void RenderButtons()
		{
			// These are baseline states, and the switch below overrides them for the current
			// screen.
			if(_isLogin)
			{
				catalogueButton.State = UIRewardNavigationButton.ButtonState.InActive;
				playerProfileButton.State = UIRewardNavigationButton.ButtonState.InActive;
				historyButton.State = UIRewardNavigationButton.ButtonState.InActive;
				loginButton.gameObject.SetActive(false);
			}
			else
			{
				catalogueButton.State = UIRewardNavigationButton.ButtonState.Unused;
				playerProfileButton.State = UIRewardNavigationButton.ButtonState.Unused;
				historyButton.State = UIRewardNavigationButton.ButtonState.Unused;
				loginButton.gameObject.SetActive(true);
			}

			switch(_rewardViewState)
			{
			// Catalogue is highlighted even when the player is logged out.
			case RewardViewState.Catalogue:
				catalogueButton.State = UIRewardNavigationButton.ButtonState.Active;
				break;
			case RewardViewState.PlayerProfile:
				// Profile and history are highlighted only when logged in; when logged out they
				// stay Unused.
				if(_isLogin)
					playerProfileButton.State = UIRewardNavigationButton.ButtonState.Active;
				break;
			case RewardViewState.History:
				if(_isLogin)
					historyButton.State = UIRewardNavigationButton.ButtonState.Active;
				break;
			case RewardViewState.Redeem:
			case RewardViewState.Survey:
			case RewardViewState.Claim:
			case RewardViewState.Address:
				// Flow screens set all three buttons to Unused whatever the login state.
				catalogueButton.State = UIRewardNavigationButton.ButtonState.Unused;
				playerProfileButton.State = UIRewardNavigationButton.ButtonState.Unused;
				historyButton.State = UIRewardNavigationButton.ButtonState.Unused;
				break;
			}
		}

		private void Update()
		{
			// Escape, which Unity also reports for the Android back key, acts as Back only while
			// FentazaSDK.IsFentazaShown is true.
			if(FentazaSDK.IsFentazaShown && Input.GetKeyDown(KeyCode.Escape))
			{
				OnBackButtonClicked();
			}
		}

	}
}
