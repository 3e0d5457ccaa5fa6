/*
 * Keeps the in-memory notification list, filled item by item through AddItem or wholesale from a
 * JSON payload, and hands out the list or category-filtered copies.
 */
using LitJson;
using System.Collections.Generic;
using System.Linq;

namespace Fentaza.Framework
{
	/// <summary>
	/// NotificationRepositoryModel
	///
	/// Description: Model to handle Notification List data
	/// </summary>
	public class TTNotificationRepositoryModel: ITTNotificationRepositoryModel
	{
		private List<TTNotificationItemModel> _notificationItems = new List<TTNotificationItemModel>();

		public TTNotificationRepositoryModel ()
		{
			
		}

		/// <summary>
		/// Returns the live list, not a copy, so changes made by callers affect the repository
		/// directly.
		/// </summary>
		public List<TTNotificationItemModel> notificationItems {
			get {
				return _notificationItems;
			}
		}

		public void AddItem(TTNotificationItemModel item){
			_notificationItems.Add (item);
		}

		public void clearItems(){
			if (_notificationItems != null) {
				_notificationItems.Clear ();
			}
		}

		public bool hasItems()
		{
			if (_notificationItems.Count > 0) {
				return true;
			}
			return false;
		}

		public void SetNotificationItemsFromJSON(string jsonText){
			// Loading replaces any existing items rather than merging with them.
			clearItems ();

			JsonData data = JsonMapper.ToObject (jsonText);

			// The payload must be an object whose notificationItemsInfo key holds an array; null
			// entries are skipped with a warning instead of stopping the load.
			JsonData notificationItemData = data [TTStringKeys.Parsers.notificationItemsInfo];

			var dataCount = notificationItemData.Count;
			for (int i = 0; i < dataCount; i++) {
				JsonData itemNotificationData = notificationItemData [i];
				if (itemNotificationData == null) {
					UnityEngine.Debug.LogWarning ("notif data NULL");
				} else {
					TTNotificationItemModel notificationItem = new TTNotificationItemModel (itemNotificationData);
					_notificationItems.Add (notificationItem);
				}
			}

		}

		/// <summary>
		/// Builds a new list on each call, so changing the result leaves the repository unchanged.
		/// </summary>
		public List<TTNotificationItemModel> FilterByCategory(TTNotificationItemCategory category){
			return _notificationItems
				.Where(element => element.NotifCategory.Equals(category))
				.ToList();
		}

	}

}
