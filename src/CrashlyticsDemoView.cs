/*
 * Debug screen with two buttons for the SDK's crash reporting: one crashes the app on purpose, and
 * the other opens the feedback form.
 */
using UnityEngine;
using Fentaza.Framework;

public class CrashlyticsDemoView : BaseDemoView
{
	public CrashlyticsDemoView()
	{
		type = DemoViewType.Crashlytics;
	}

	public override void Render()
	{
		if (GUILayout.Button("Force App Crash", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Crashlytics.ForceAppCrash();
		}
		if (GUILayout.Button("Show Feedback Form", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Crashlytics.ShowFeedbackForm();
		}
		RenderBack();
	}
}
