/*
 * Drives the claim screen for rewardRepo.SelectedRewardTransactionItem, rendering it on first
 * registration, on later enables and after a successful claim. A claim click goes to the address
 * screen when the distribution needs a physical address and none is stored. Otherwise it goes to
 * the survey screen when a survey is attached, and only when neither applies does it dispatch the
 * claim directly.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTRewardClaimMediator : Mediator
	{
		[Inject]
		public TTRewardClaimView view { get; set; }

		[Inject]
		public ITTRewardRepositoryModel rewardRepo { get; set; }

		[Inject]
		public ClaimRewardSignal claimReward { get; set; }

		private bool isBindingDone = false;

		public override void OnRegister()
		{
			view.OnClaimClickSignal.AddListener(OnClaimClick);
			view.OnLinkClickedSignal.AddListener(OnLinkClicked);

			if(!isBindingDone)
			{
				RenderView();
				isBindingDone = true;
			}
		}

		public override void OnRemove()
		{
			view.OnClaimClickSignal.RemoveListener(OnClaimClick);
			view.OnLinkClickedSignal.RemoveListener(OnLinkClicked);
		}

		private void OnEnable()
		{
			if(isBindingDone)
				RenderView();
		}

		#region Claim
		private void OnClaimClick()
		{

			if(rewardRepo.SelectedRewardTransactionItem.RewardDistribution.AddressType!=TTPhysicalAddressType.None 
				&& rewardRepo.SelectedRewardTransactionItem.ShippingAddress == null)
			{
				// SurveyAction tells the address and survey screens that they are serving a claim,
				// not a redemption.
				rewardRepo.SurveyAction = TTSurveyAction.Claim;
				UIRewardEvents.GotoAddress();
			}
			else
			{
				if(rewardRepo.SelectedRewardTransactionItem.Survey!=null)
				{
					rewardRepo.SurveyAction = TTSurveyAction.Claim;
					UIRewardEvents.GotoSurvey();
				}
				else
				{
					ClaimItem();
				}
			}
		}

		private void OnLinkClicked()
		{
			Debug.Log("Open Link : "+rewardRepo.SelectedRewardTransactionItem.Link);
			// Link is an empty string when the response had no linkURL.
			Application.OpenURL(rewardRepo.SelectedRewardTransactionItem.Link);
		}

		private void ClaimItem()
		{
			SurveyAnswers surveyAnswers = new SurveyAnswers();
			claimReward.Dispatch(surveyAnswers,OnClaimCompleted);
		}

		private void OnClaimCompleted(bool isSuccess)
		{
			if(isSuccess)
			{
				RenderView();
			}
		}
		#endregion


		#region View
		void RenderView()
		{
			view.Render(rewardRepo.SelectedRewardTransactionItem);
		}
		#endregion
	}

}
