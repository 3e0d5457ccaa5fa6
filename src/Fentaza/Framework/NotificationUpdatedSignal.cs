using strange.extensions.signal.impl;

namespace Fentaza.Framework{
	/// <summary>
	/// NotificationUpdatedSignal
	///
	/// Description: Signal for Notification View Update
	/// </summary>
	public class NotificationUpdatedSignal:Signal<bool>{
		
	}
}
