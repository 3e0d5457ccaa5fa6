/*
 * Unity view that forwards the four button events of its UIAddressContentCard (submit,
 * update-and-submit, create-and-submit and delete) to Strange signals for the mediator. Each
 * signal carries the affected TTAddressModel. Card events are subscribed in OnEnable and removed
 * in OnDisable, so clicks are forwarded only while the view is active. The two Render overloads
 * pass the address list to the card together with either a reward item or a reward transaction.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTRewardAddressView : View 
	{
		public UIAddressContentCard addressContentCard;

		public Signal<TTAddressModel> OnSubmitClickSignal = new Signal<TTAddressModel>();
		public Signal<TTAddressModel> OnUpdateAndSubmitClickSignal = new Signal<TTAddressModel>();
		/// <summary>
		/// Fired by the card's create-and-submit event; the mediator creates the address first and
		/// then submits it.
		/// </summary>
		public Signal<TTAddressModel> OnNewAndSubmitClikcSignal = new Signal<TTAddressModel>();
		public Signal<TTAddressModel> OnDeleteClickSignal = new Signal<TTAddressModel>();
		
		void OnEnable()
		{
			addressContentCard.onSubmitClickedEvent += OnSubmitClick;
			addressContentCard.onUpdateAndSubmitClickedEvent += OnUpdateAndSubmitClick;
			addressContentCard.onCreateAndSubmitClickedEvent += OnCreateAndSubmitClick;
			addressContentCard.onDeleteClickedEvent += OnDeleteClick;
		}

		void OnDisable()
		{
			addressContentCard.onSubmitClickedEvent -= OnSubmitClick;
			addressContentCard.onUpdateAndSubmitClickedEvent -= OnUpdateAndSubmitClick;
			addressContentCard.onCreateAndSubmitClickedEvent -= OnCreateAndSubmitClick;
			addressContentCard.onDeleteClickedEvent -= OnDeleteClick;
		}

		private void OnDeleteClick(TTAddressModel address)
		{
			OnDeleteClickSignal.Dispatch(address);
		}
		
		private void OnCreateAndSubmitClick(TTAddressModel address)
		{
			OnNewAndSubmitClikcSignal.Dispatch(address);
		}

		private void OnUpdateAndSubmitClick(TTAddressModel address)
		{
			OnUpdateAndSubmitClickSignal.Dispatch(address);
		}

		private void OnSubmitClick(TTAddressModel address)
		{
			OnSubmitClickSignal.Dispatch(address);
		}

		/// <summary>
		/// The mediator uses this overload on the redeem path and the transaction overload on the
		/// claim path.
		/// </summary>
		public void Render(List<TTAddressModel> addressList, TTRewardItemModel rewardItem)
		{
			addressContentCard.Render(addressList, rewardItem);
		}

		public void Render(List<TTAddressModel> addressList, TTRewardTransactionModel rewardTransaction)
		{
			addressContentCard.Render(addressList, rewardTransaction);
		}
	}
}
