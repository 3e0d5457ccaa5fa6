/*
 * Rebuilds the notification list from three repositories that already hold match,
 * reward-transaction and item-request data, turning each entry whose status still needs attention
 * into a TTNotificationItemModel. Execute empties the notification repository, appends matches,
 * then rewards, then requests, so list order follows that sequence, and finally dispatches
 * NotificationUpdatedSignal so views can refresh.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	
	/// <summary>
	/// GenerateNotificationItemsCommand
	///
	/// Description: Generate notification for Item Inbox and Match List
	/// </summary>
	public class GenerateNotificationItemsCommand : Command
	{
		[Inject] public ITTLeaderboardRepositoryModel leaderboardRepo{get;set;}
		[Inject] public ITTRewardRepositoryModel rewardRepo{get;set;}
		[Inject] public ITTItemRequestRepositoryModel itemRequestRepo{get;set;}
		[Inject] public ITTPlayerProfile playerProfile{get;set;}
		[Inject] public ITTNotificationRepositoryModel notificationRepo{get;set;}
		[Inject] public NotificationUpdatedSignal notificationUpdatedSignal{get;set;}

		public override void Execute(){
			if (Debug.isDebugBuild) {
				Debug.Log("[Notification] Generating Notification Item");
			}
			// Clearing first makes each run a full rebuild; without it, repeated executions would
			// duplicate every notification.
			notificationRepo.clearItems ();

			GenerateNotificationFromMatch ();
			GenerateNotificationFromRewardTransaction ();
			GenerateNotificationFromRequest ();

			notificationUpdatedSignal.Dispatch (true);
		}

		private void GenerateNotificationFromMatch(){
			Debug.Log ("[Notification] Generate Match Notification");
			for (int i = 0; i < leaderboardRepo.Matches.Count; i++) {
				TTMatchModel matchModel = leaderboardRepo.Matches [i];
				// Status is compared as exact, case-sensitive strings, so only these two lowercase
				// values produce a match notification.
				if (matchModel.Status.Equals ("created") || matchModel.Status.Equals ("pending")) {
					// Passing the local player's id lets the item title name the opponent rather
					// than the local player.
					TTNotificationItemModel notificationItemModel = new TTNotificationItemModel (matchModel, playerProfile.ObjectID);
					notificationRepo.AddItem(notificationItemModel);
				}
			}
		}

		private void GenerateNotificationFromRewardTransaction(){
			Debug.Log ("[Notification] Generate Reward Notification");
			for (int i = 0; i < rewardRepo.RewardTransactionList.Count; i++) {
				TTRewardTransactionModel rewardTransactionModel = rewardRepo.RewardTransactionList [i];
				if (rewardTransactionModel.Status.Equals (TTRewardStatus.Pending)) {
					TTNotificationItemModel notificationItemModel = new TTNotificationItemModel (rewardTransactionModel);
					notificationRepo.AddItem(notificationItemModel);
				}
			}
		}

		private void GenerateNotificationFromRequest(){
			Debug.Log ("[Notification] Generate Request Notification");
			for (int i = 0; i < itemRequestRepo.ItemRequests.Count; i++) {
				TTItemRequestModel itemRequestModel = itemRequestRepo.ItemRequests [i];
				// Ended requests are listed alongside pending ones, while any other status is
				// dropped.
				if (itemRequestModel.Status.Equals (TTRequestStatus.PENDING) || itemRequestModel.Status.Equals (TTRequestStatus.ENDED)) {
					TTNotificationItemModel notificationItemModel = new TTNotificationItemModel (itemRequestModel, playerProfile.ObjectID);
					notificationRepo.AddItem(notificationItemModel);
				}
			}
		}
	}
}
