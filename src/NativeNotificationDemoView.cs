/*
 * IMGUI demo page for local native notifications. It can open the notification view, schedule a
 * notification in 10 seconds, cancel it by id, or cancel all of them. While the page is open it
 * logs how many data entries a clicked notification carries.
 */
using UnityEngine;
using System.Collections.Generic;
using Fentaza.Framework;

public class NativeNotificationDemoView : BaseDemoView
{
	/// <summary>
	/// Create and cancel use this same id, so Cancel Notification removes the notification this
	/// page schedules.
	/// </summary>
	const int notificationId = 1;

	public NativeNotificationDemoView()
	{
		type = DemoViewType.LocalNativeNotification;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		// This subscription is removed in OnExit, so clicks are only logged while this page is
		// open.
		FentazaSDK.Notification.OnNativeNotificationClickedEvent += OnNotificationClicked;
	}

	public override void OnExit()
	{
		FentazaSDK.Notification.OnNativeNotificationClickedEvent -= OnNotificationClicked;
	}

	void OnNotificationClicked(Dictionary<string, string> data)
	{
		Debug.Log("Notification Clicked : " + (data == null ? 0 : data.Count));
	}

	public override void Render()
	{
		if (GUILayout.Button("Show Notification View", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Notification.ShowView();
		}
		if (GUILayout.Button("Create Notification in 10 s", TTUIUtility.buttonLayoutOption))
		{
			// The notification carries a one-entry data dictionary. Its entry count is what
			// OnNotificationClicked logs, and null data is logged as 0.
			Dictionary<string, string> data = new Dictionary<string, string>();
			data.Add("source", "demo");
			FentazaSDK.Notification.CreateNativeNotification(notificationId, "Demo", "Demo notification", data, true, true, true, 10f);
		}
		if (GUILayout.Button("Cancel Notification", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Notification.CancelScheduledNativeNotification(notificationId);
		}
		if (GUILayout.Button("Cancel All Notifications", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Notification.CancelAllScheduledNativeNotification();
		}
		RenderBack();
	}
}
