/*
 * Connects the address-selection screen to the reward flow. On first registration it requests the
 * player's address list. When the callback reports success, it renders playerProfile.Addresses
 * with either the selected transaction or the selected reward item, chosen by
 * rewardRepo.SurveyAction, and later enables fetch again. The create, update and plain submit
 * clicks all end in OnSubmitAddress, which stores the address in rewardRepo.SelectedAddress and
 * then either opens the survey screen or redeems at once.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTRewardAddressMediator : Mediator
	{
		[Inject]
		public TTRewardAddressView view { get; set; }

		[Inject]
		public ITTRewardRepositoryModel rewardRepo { get; set; }

		[Inject]
		public ITTPlayerProfile playerProfile { get; set; }

		[Inject]
		public RedeemRewardSignal redeemReward { get; set; }
		[Inject]
		public GetAddressListSignal getAddressList { get; set; }
		[Inject]
		public CreateAddressSignal createAddress { get; set; }
		[Inject]
		public UpdateAddressSignal updateAddress { get; set; }
		[Inject]
		public DeleteAddressSignal deleteAddress { get; set; }

		/// <summary>
		/// Prevents a double fetch, because OnEnable fetches only after OnRegister has done the
		/// first fetch.
		/// </summary>
		private bool isBindingDone = false;

		public override void OnRegister()
		{
			view.OnSubmitClickSignal.AddListener(OnSubmitAddress);
			view.OnNewAndSubmitClikcSignal.AddListener(OnCreateAndSubmitAddress);
			view.OnUpdateAndSubmitClickSignal.AddListener(OnUpdateAndSubmitAddress);
			view.OnDeleteClickSignal.AddListener(OnDeleteAddress);

			if(!isBindingDone)
			{
				GetAddressList();
				isBindingDone = true;
			}
		}

		public override void OnRemove()
		{
			view.OnSubmitClickSignal.RemoveListener(OnSubmitAddress);
			view.OnNewAndSubmitClikcSignal.RemoveListener(OnCreateAndSubmitAddress);
			view.OnUpdateAndSubmitClickSignal.RemoveListener(OnUpdateAndSubmitAddress);
			view.OnDeleteClickSignal.RemoveListener(OnDeleteAddress);
		}

		private void OnEnable()
		{
			if(isBindingDone)
				GetAddressList();
		}

		#region AddressCRUD

		private void GetAddressList()
		{
			getAddressList.Dispatch(delegate(bool isSuccess) {
				if(isSuccess)
				{
					RenderView(playerProfile.Addresses);
				}
			});
		}

		void OnSubmitAddress(TTAddressModel address)
		{
			rewardRepo.SelectedAddress = address;
			// With a survey attached, redemption waits for the survey screen; otherwise the item
			// is redeemed now with empty answers.
			if(rewardRepo.SelectedRewardItem.Survey!=null)
			{
				UIRewardEvents.GotoSurvey();
			}
			else
			{
				RedeemItem();
			}
		}

		void OnCreateAndSubmitAddress(TTAddressModel address)
		{
			// Only a non-null created address goes on to submit; null leaves the screen unchanged.
			createAddress.Dispatch(address, delegate(TTAddressModel _createdAddress) {
				if(_createdAddress != null)
				{
					OnSubmitAddress(_createdAddress);
				}
			});
		}

		void OnUpdateAndSubmitAddress(TTAddressModel address)
		{
			// After a true update result, the same address object that was passed in is submitted.
			updateAddress.Dispatch(address, delegate(bool isSuccess) {
				if(isSuccess)
				{
					OnSubmitAddress(address);
				}
			});
		}

		void OnDeleteAddress(TTAddressModel address)
		{
			deleteAddress.Dispatch(address, delegate(bool isSuccess) {
				if(isSuccess)
				{
					Debug.Log("Address Deleted");
				}
			});
		}
		#endregion

		#region Redeem
		private void RedeemItem()
		{
			// A new, empty SurveyAnswers is passed because no survey is taken on this path.
			SurveyAnswers surveyAnswers = new SurveyAnswers();
			redeemReward.Dispatch(surveyAnswers,OnItemRedeemed);
		}

		private void OnItemRedeemed(bool isSuccess)
		{
			if(isSuccess)
			{
				UIRewardEvents.GotoClaim();
			}
		}
		#endregion

		#region View

		private void RenderView(List<TTAddressModel> addressList)
		{
			// Any other SurveyAction value renders nothing.
			switch(rewardRepo.SurveyAction)
			{
			case TTSurveyAction.Claim:
				view.Render(addressList,rewardRepo.SelectedRewardTransactionItem);
				break;
			case TTSurveyAction.Redeem:
				view.Render(addressList,rewardRepo.SelectedRewardItem);
				break;
			}
		}
		#endregion
	}

}
