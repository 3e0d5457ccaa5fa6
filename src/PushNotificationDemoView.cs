/*
 * IMGUI demo page with buttons that register and unregister push notifications through the SDK,
 * plus the back button.
 */
using UnityEngine;
using Fentaza.Framework;

public class PushNotificationDemoView : BaseDemoView
{
	public PushNotificationDemoView()
	{
		type = DemoViewType.PushNotification;
	}

	public override void Render()
	{
		if (GUILayout.Button("Register Push Notification", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.PushNotification.RegisterPushNotification();
		}
		if (GUILayout.Button("Unregister Push Notification", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.PushNotification.UnregisterPushNotification();
		}
		RenderBack();
	}
}
