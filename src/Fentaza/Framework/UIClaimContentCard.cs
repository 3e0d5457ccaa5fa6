/*
 * Render copies a reward transaction onto the card. The link button shows only when there is a
 * link, the claim button only while the reward is pending, and the timer only when one is set.
 * Both buttons only raise events for the owner to handle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	/// <summary>
	/// A redeemed reward: its info, status, code, link, shipping address, claim timer and
	/// instructions, with the claim and link buttons.
	/// </summary>
	public class UIClaimContentCard : MonoBehaviour
	{
		public UIImageLoader image;
		public Text itemName;
		public Text description;
		public Text status;
		public Text code;
		public Text link;
		public Text shippingAddress;
		public Text instructions;
		public UICountdownTimer timer;
		public Button claimButton;
		public Button linkButton;

		public event Action onClaimClickedEvent;
		public event Action onLinkClickedEvent;

		/// <summary>
		/// Listeners are paired with OnDisable, so re-enabling the card does not attach them twice.
		/// </summary>
		void OnEnable()
		{
			claimButton.onClick.AddListener(OnClaimClick);
			linkButton.onClick.AddListener(OnLinkClick);
		}

		void OnDisable()
		{
			claimButton.onClick.RemoveListener(OnClaimClick);
			linkButton.onClick.RemoveListener(OnLinkClick);
		}

		public void Render(TTRewardTransactionModel model)
		{
			itemName.text = model.RewardInfo.Name;
			description.text = model.RewardInfo.Description;
			status.text = model.Status.ToString();
			code.text = model.Code;
			link.text = model.Link;
			linkButton.gameObject.SetActive(!string.IsNullOrEmpty(model.Link));
			// All six parts are joined, empty ones included, so a blank address2 gives "1 Main St,
			// , Town, ...".
			shippingAddress.text = model.ShippingAddress != null
				? string.Join(", ", new string[] { model.ShippingAddress.address1, model.ShippingAddress.address2, model.ShippingAddress.city, model.ShippingAddress.state, model.ShippingAddress.postcode, model.ShippingAddress.country })
				: string.Empty;
			// When there is no distribution info, the instructions are blank.
			instructions.text = model.RewardDistributionInfo != null ? model.RewardDistributionInfo.Instructions : string.Empty;
			claimButton.gameObject.SetActive(model.Status == TTRewardStatus.Pending);

			// DateTime.MinValue means the reward has no claim timer.
			timer.gameObject.SetActive(model.Timer != DateTime.MinValue);
			if (model.Timer != DateTime.MinValue) {
				timer.SetTargetTime(model.Timer, null);
			}

			// Only the first photo URL is loaded, with the Resources placeholder sprite passed
			// along. When there are no photos, the image is left as it was.
			if (model.RewardInfo.photoURL != null && model.RewardInfo.photoURL.Count > 0) {
				image.Load(model.RewardInfo.photoURL[0], Resources.Load<Sprite>("TT Placeholder Image/Reward Placeholder Image"));
			}
		}

		private void OnClaimClick()
		{
			if (onClaimClickedEvent != null) onClaimClickedEvent();
		}

		private void OnLinkClick()
		{
			if (onLinkClickedEvent != null) onLinkClickedEvent();
		}
	}
}
