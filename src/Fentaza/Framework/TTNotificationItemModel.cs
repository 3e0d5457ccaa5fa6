/*
 * Holds one notification entry for display: category, title, description and image URL, plus a
 * link to the match, item request or reward transaction it came from. Each typed constructor fills
 * exactly one link and leaves the others null, and the JSON constructor fills none, so consumers
 * should check NotifCategory before reading a link.
 */
using LitJson;

namespace Fentaza.Framework
{
	/// <summary>
	/// NotificationItem Model
	///
	/// Description: Notification Item Model for player's NotificationItemList
	/// </summary>
	public class TTNotificationItemModel
	{
		public TTNotificationItemModel(JsonData data){
			// Enum.Parse is case-sensitive here, so the category string must match a
			// TTNotificationItemCategory name exactly or an ArgumentException is thrown.
			NotifCategory = (TTNotificationItemCategory)System.Enum.Parse (typeof(TTNotificationItemCategory), (string)data [TTStringKeys.Parsers.category]);

			Title = (string)data[TTStringKeys.Parsers.title];
			Description = (string)data[TTStringKeys.Parsers.description];
			ImageURL = (string)data[TTStringKeys.Parsers.imageURL];

		}

		public TTNotificationItemModel ()
		{
			
		}

		public TTNotificationItemModel (TTMatchModel matchModel, string selfObjectId)
		{
			MatchModel = matchModel;
			NotifCategory = TTNotificationItemCategory.MATCH;

			Description = matchModel.Leaderboard.Name;
			ImageURL = string.Empty;
			// Title shows the opponent: when the local player is the match's first side the
			// Defender's name is used, and in every other case, even when neither side matches,
			// the first side's name is used.
			if (selfObjectId.Equals (matchModel.Attacker.ObjectID)) {
				Title = matchModel.Defender.Name;
			} else {
				Title = matchModel.Attacker.Name;
			}
		}

		public TTNotificationItemModel (TTItemRequestModel itemRequestModel, string selfObjectId)
		{
			ItemRequestModel = itemRequestModel;
			NotifCategory = TTNotificationItemCategory.REQUEST;

			// Mirrors the match case: the sender sees the Giver's name, anyone else sees the
			// Sender's name.
			if (itemRequestModel.Sender.ObjectID.Equals (selfObjectId)) {
				Title = itemRequestModel.Giver.Name;
			} else {
				Title = itemRequestModel.Sender.Name;
			}
			Description = itemRequestModel.Item.Name;
			ImageURL = string.Empty;
		}

		public TTNotificationItemModel (TTRewardTransactionModel rewardTransactionModel)
		{
			RewardTransactionModel = rewardTransactionModel;
			NotifCategory = TTNotificationItemCategory.REWARD;

			Title = rewardTransactionModel.RewardInfo.Name;
			Description = rewardTransactionModel.RewardInfo.Description;
			ImageURL = string.Empty;
		}

		public TTNotificationItemCategory NotifCategory {get;private set;}
		public string Title {get;private set;}
		public string Description {get;private set;}
		public string ImageURL {get;private set;}
		public TTMatchModel MatchModel{get;private set;}
		public TTItemRequestModel ItemRequestModel{get;private set;}
		public TTRewardTransactionModel RewardTransactionModel{get;private set;}

		public override string ToString ()
		{
			return string.Format ("[TTNotificationItemModel: NotifCategory={0}, Title={1}, Description={2}, ImageURL={3}, MatchModel={4}, ItemRequestModel={5}, RewardTransactionModel={6}]", NotifCategory, Title, Description, ImageURL, MatchModel, ItemRequestModel, RewardTransactionModel);
		}
	}
}
