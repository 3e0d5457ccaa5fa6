/*
 * Shows a catalogue item on the redeem screen and passes its button clicks on as onLoginClickEvent
 * and onRedeemClickEvent. Render fills the texts and picks which button is visible from the login
 * and funds flags, so it must be called again whenever either flag changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	/// <summary>
	/// A catalogue item before redeeming: its info, price, stock and instructions; a login button
	/// when logged out, and a redeem button usable only when logged in with enough credits.
	/// </summary>
	public class UIRedeemContentCard : MonoBehaviour
	{
		public UIImageLoader image;
		public Text itemName;
		public Text description;
		public Text termsAndConditions;
		public Text price;
		public Text stock;
		public Text instructions;
		public Button loginButton;
		public Button redeemButton;

		public event Action onLoginClickEvent;
		public event Action onRedeemClickEvent;

		void OnEnable()
		{
			// Listeners are added on enable and removed on disable in matching pairs, so a
			// sub-screen that is hidden and shown again does not fire each event twice per click.
			loginButton.onClick.AddListener(OnLoginClick);
			redeemButton.onClick.AddListener(OnRedeemClick);
		}

		void OnDisable()
		{
			loginButton.onClick.RemoveListener(OnLoginClick);
			redeemButton.onClick.RemoveListener(OnRedeemClick);
		}

		public void Render(TTRewardItemModel model, bool isLogin, bool isSufficientFund)
		{
			itemName.text = model.RewardInfo.Name;
			description.text = model.RewardInfo.Description;
			termsAndConditions.text = model.RewardInfo.TermsAndConditions;
			price.text = model.LocalPrice.ToString();
			// Stock reads as remaining over total. For example, Total 10 and UseCount 3 give
			// "7/10". An item without a RewardCode shows an empty stock text.
			stock.text = model.RewardCode != null ? string.Format("{0}/{1}", model.RewardCode.Total - model.RewardCode.UseCount, model.RewardCode.Total) : string.Empty;
			instructions.text = model.RewardDistributionInfo != null ? model.RewardDistributionInfo.Instructions : string.Empty;
			// With no photo URL the image is not reloaded, so whatever sprite it already showed
			// stays in place.
			if (model.RewardInfo.photoURL != null && model.RewardInfo.photoURL.Count > 0) {
				image.Load(model.RewardInfo.photoURL[0], Resources.Load<Sprite>("TT Placeholder Image/Reward Placeholder Image"));
			}

			// Logged out, only the login button shows. Logged in, only the redeem button shows,
			// and it can be pressed only when isSufficientFund is also true.
			loginButton.gameObject.SetActive(!isLogin);
			redeemButton.gameObject.SetActive(isLogin);
			redeemButton.interactable = isLogin && isSufficientFund;
		}

		private void OnLoginClick()
		{
			if (onLoginClickEvent != null) onLoginClickEvent();
		}

		private void OnRedeemClick()
		{
			if (onRedeemClickEvent != null) onRedeemClickEvent();
		}
	}
}
