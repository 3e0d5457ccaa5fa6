using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// Local notifications kept in a list: CreateNotification schedules one (a new one with the
	/// same id replaces it), the cancel calls remove them, and Click raises OnNotificationClicked
	/// with the notification's data, as a tap on it would.
	/// </summary>
	public class TTNativeNotification : ITTNativeNotification
	{
		public class ScheduledNotification
		{
			public int Id;
			public string Title;
			public string Text;
			public Dictionary<string, string> Data;
		}

		private readonly List<ScheduledNotification> _scheduled = new List<ScheduledNotification>();

		public event NativeNotificationHandler OnNotificationClicked;

		public List<ScheduledNotification> ScheduledNotifications {
			get { return _scheduled; }
		}

		/// <summary>
		/// Nothing to attach: clicks come through Click, not through a native callback object.
		/// </summary>
		public void Init(GameObject host)
		{
		}

		public void CleanUp()
		{
		}

		public void CreateNotification(int id, string title, string text, Dictionary<string, string> data, bool enableLight, bool enableSound, bool enableVibrate, float delay)
		{
			CancelScheduledNotification(id);
			_scheduled.Add(new ScheduledNotification {
				Id = id, Title = title, Text = text, Data = data
			});
			Debug.Log(string.Format("[Notification] Scheduled {0} \"{1}\" in {2}s", id, title, delay));
		}

		public void CancelScheduledNotification(int id)
		{
			_scheduled.RemoveAll(n => n.Id == id);
		}

		public void CancelAllScheduledNotification()
		{
			_scheduled.Clear();
		}

		/// <summary>
		/// The user tapped notification id: raises OnNotificationClicked with its data.
		/// </summary>
		public void Click(int id)
		{
			ScheduledNotification notification = _scheduled.Find(n => n.Id == id);
			if (notification == null) return;
			_scheduled.Remove(notification);
			if (OnNotificationClicked != null) {
				OnNotificationClicked(notification.Data ?? new Dictionary<string, string>());
			}
		}
	}
}
