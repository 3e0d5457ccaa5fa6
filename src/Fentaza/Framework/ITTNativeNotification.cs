/*
 * Declares local notifications: Init on a host GameObject, CleanUp, scheduling by int id with
 * text, data, alert flags and a delay, cancelling one or all, and a click event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// Local (on-device) notifications.
	/// </summary>
	public interface ITTNativeNotification
	{
		event NativeNotificationHandler OnNotificationClicked;
		void Init(GameObject host);
		void CleanUp();
		void CreateNotification(int id, string title, string text, Dictionary<string, string> data, bool enableLight, bool enableSound, bool enableVibrate, float delay);
		void CancelScheduledNotification(int id);
		void CancelAllScheduledNotification();
	}
}
