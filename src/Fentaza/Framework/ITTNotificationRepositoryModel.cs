/*
 * Holds notification items in a list that grows by AddItem and empties through clearItems.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public interface ITTNotificationRepositoryModel
	{
		void AddItem(TTNotificationItemModel item);
		void clearItems();
		List<TTNotificationItemModel> notificationItems { get; }
	}
}
