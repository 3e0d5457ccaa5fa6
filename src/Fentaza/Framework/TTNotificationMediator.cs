using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// Drives the notification inbox: each show requests the matches, reward transactions and item
	/// requests, the list follows NotificationUpdatedSignal, and an item's sub buttons play or
	/// decline a match, accept or decline an item request, or claim a reward.
	/// </summary>
	public class TTNotificationMediator : Mediator
	{
		[Inject]
		public TTNotificationView view { get; set; }

		[Inject]
		public RequestNotificationSignal requestNotification { get; set; }

		[Inject]
		public NotificationUpdatedSignal notificationUpdated { get; set; }

		[Inject]
		public FulfillNotificationRequestSignal fulfillNotificationRequest { get; set; }

		[Inject]
		public ShowMatchModalSignal showMatchModal { get; set; }

		[Inject]
		public CancelMatchSignal cancelMatch { get; set; }

		[Inject]
		public ClaimRewardSignal claimReward { get; set; }

		[Inject]
		public ShowViewSignal showView { get; set; }

		[Inject]
		public HideFentazaViewSignal hideFentazaView { get; set; }

		[Inject]
		public ITTNotificationRepositoryModel notificationRepo { get; set; }

		[Inject]
		public ITTRewardRepositoryModel rewardRepo { get; set; }

		[Inject]
		public ITTPlayerProfile playerProfile { get; set; }

		[Inject]
		public IRoutineRunner routineRunner { get; set; }

		/// <summary>
		/// OnEnable requests only after the first registration, so the first show does not request
		/// twice.
		/// </summary>
		private bool isBindingDone;

		public override void OnRegister()
		{
			view.OnCloseClick.AddListener(OnClose);
			view.OnSubButtonActionClick.AddListener(OnSubButtonAction);
			notificationUpdated.AddListener(OnNotificationUpdated);
			if (!isBindingDone)
			{
				RequestNotifications();
				isBindingDone = true;
			}
		}

		public override void OnRemove()
		{
			view.OnCloseClick.RemoveListener(OnClose);
			view.OnSubButtonActionClick.RemoveListener(OnSubButtonAction);
			notificationUpdated.RemoveListener(OnNotificationUpdated);
		}

		void OnEnable()
		{
			if (isBindingDone)
			{
				RequestNotifications();
			}
		}

		/// <summary>
		/// An empty leaderboard id asks for the matches of every leaderboard. The list itself comes
		/// through NotificationUpdatedSignal at the end of the sequence, so the callbacks have
		/// nothing to do.
		/// </summary>
		void RequestNotifications()
		{
			requestNotification.Dispatch(new LeaderboardRequestModel(string.Empty), transactions => { }, itemRequests => { });
		}

		void OnNotificationUpdated(bool isUpdated)
		{
			view.Refresh(notificationRepo.notificationItems);
		}

		void OnClose()
		{
			hideFentazaView.Dispatch();
		}

		void OnSubButtonAction(TTNotificationItemModel itemModel, SubButtonAction action)
		{
			Debug.Log("[Notification] " + action + " " + itemModel);
			switch (itemModel.NotifCategory)
			{
			case TTNotificationItemCategory.MATCH:
				OnMatchAction(itemModel.MatchModel, action);
				break;
			case TTNotificationItemCategory.REQUEST:
				OnRequestAction(itemModel.ItemRequestModel, action);
				break;
			case TTNotificationItemCategory.REWARD:
				OnRewardAction(itemModel.RewardTransactionModel, action);
				break;
			}
		}

		/// <summary>
		/// Ok opens the match as the leaderboard does: a pending match the player attacked waits for
		/// the defender (match sent), any other can be played. Deny cancels the match.
		/// </summary>
		void OnMatchAction(TTMatchModel matchModel, SubButtonAction action)
		{
			if (action == SubButtonAction.NOTIF_DENY)
			{
				cancelMatch.Dispatch(matchModel, isSuccess => RequestNotifications());
			}
			else if (matchModel.Status.Equals("pending") && playerProfile.ObjectID.Equals(matchModel.Attacker.ObjectID))
			{
				showMatchModal.Dispatch(TTMatchModal.MATCH_SENT, matchModel);
			}
			else
			{
				showMatchModal.Dispatch(TTMatchModal.PLAY_MATCH, matchModel);
			}
		}

		/// <summary>
		/// Ok gives the item, deny declines. Only the asked player answers, and only while the
		/// request is pending: the player's own asks and ended requests are just shown.
		/// </summary>
		void OnRequestAction(TTItemRequestModel request, SubButtonAction action)
		{
			if (request.Status.Equals(TTRequestStatus.PENDING) && request.Giver.ObjectID.Equals(playerProfile.ObjectID))
			{
				fulfillNotificationRequest.Dispatch(action == SubButtonAction.NOTIF_OK, request.ObjectID);
			}
		}

		/// <summary>
		/// Redeem claims the reward at once when it needs neither an address nor a survey; otherwise,
		/// and for more info, the reward view opens on the transaction's claim card. A newly made
		/// reward view registers with the context on its Start, so the claim card is asked for a frame
		/// later.
		/// </summary>
		void OnRewardAction(TTRewardTransactionModel transaction, SubButtonAction action)
		{
			rewardRepo.SelectedRewardTransactionItem = transaction;
			bool needsAddress = transaction.RewardDistribution.AddressType != TTPhysicalAddressType.None && transaction.ShippingAddress == null;
			if (action == SubButtonAction.NOTIF_REDEEM && !needsAddress && transaction.Survey == null)
			{
				claimReward.Dispatch(new SurveyAnswers(), isSuccess => RequestNotifications());
			}
			else
			{
				showView.Dispatch(TTViewType.REWARD);
				routineRunner.StartCoroutine(GoToClaim());
			}
		}

		IEnumerator GoToClaim()
		{
			yield return null;
			UIRewardEvents.GotoClaim();
		}
	}
}
