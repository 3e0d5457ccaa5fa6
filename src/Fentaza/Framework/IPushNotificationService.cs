using System;

namespace Fentaza.Framework
{
	/// <summary>
	/// Remote push registration. Register calls back with the filled model, or null on failure.
	/// </summary>
	public interface IPushNotificationService
	{
		void Register(Action<PushNotificationModel> callback);
		void Unregister();
	}
}
