/*
 * Claim screen view: while enabled, it relays the card's claim and link clicks as parameterless
 * signals, and Render stores the transaction before passing it to the card.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTRewardClaimView : View 
	{
		public UIClaimContentCard claimContentCard;

		public Signal OnClaimClickSignal = new Signal();
		public Signal OnLinkClickedSignal = new Signal();
		
		/// <summary>
		/// Holds the last rendered transaction; it is null until Render is first called.
		/// </summary>
		public TTRewardTransactionModel RewardTransactionModel { get; private set; }

		void OnEnable()
		{
			claimContentCard.onClaimClickedEvent += OnClaimClick;
			claimContentCard.onLinkClickedEvent += OnLinkClicked;
		}

		void OnDisable()
		{
			claimContentCard.onClaimClickedEvent -= OnClaimClick;
			claimContentCard.onLinkClickedEvent -= OnLinkClicked;
		}

		private void OnClaimClick()
		{
			OnClaimClickSignal.Dispatch();
		}

		private void OnLinkClicked()
		{
			OnLinkClickedSignal.Dispatch();
		}


		public void Render(TTRewardTransactionModel model)
		{
			RewardTransactionModel = model;
			claimContentCard.Render(model);
		}
	}

}
