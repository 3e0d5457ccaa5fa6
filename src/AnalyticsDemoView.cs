/*
 * Draws the analytics demo screen with IMGUI, each button sending one kind of event to
 * FentazaSDK.Analytics with fixed demo values; the screen keeps no state of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using Fentaza.Framework;

public class AnalyticsDemoView : BaseDemoView
{
	const string sessionEventName = "Demo Session";

	public AnalyticsDemoView()
	{
		type = DemoViewType.Analytics;
	}

	public override void Render()
	{
		if (GUILayout.Button("Send IAP Transaction Event", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Analytics.SendIAPTransactionEvent("demo_item", 0.99m, "USD");
		}
		if (GUILayout.Button("Send Custom Event", TTUIUtility.buttonLayoutOption))
		{
			// The custom event carries its data as a string-keyed dictionary of objects.
			Dictionary<string, object> eventData = new Dictionary<string, object>();
			eventData.Add("button", "demo");
			FentazaSDK.Analytics.SendCustomEvent("Demo Event", eventData);
		}
		if (GUILayout.Button("Start Session Event", TTUIUtility.buttonLayoutOption))
		{
			// Start and End pass the same name, sessionEventName, so both buttons refer to one
			// session event.
			FentazaSDK.Analytics.StartSessionEvent(sessionEventName);
		}
		if (GUILayout.Button("End Session Event", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Analytics.EndSessionEvent(sessionEventName);
		}
		if (GUILayout.Button("Clear All Session Event", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Analytics.ClearAllSessionEvent();
		}
		// One button per GenderEnum value, so a value added to the enum gets its own button
		// without a change here.
		foreach (GenderEnum gender in System.Enum.GetValues(typeof(GenderEnum)))
		{
			if (GUILayout.Button("Send User Gender " + gender, TTUIUtility.buttonLayoutOption))
			{
				FentazaSDK.Analytics.SendUserGender(gender);
			}
		}
		if (GUILayout.Button("Send User Birth Year 2000", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Analytics.SendUserBirthYear(2000);
		}
		RenderBack();
	}
}
