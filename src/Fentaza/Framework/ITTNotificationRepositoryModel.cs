namespace Fentaza.Framework
{
	public interface ITTNotificationRepositoryModel
	{
		void AddItem(TTNotificationItemModel item);
		void clearItems();
	}
}
