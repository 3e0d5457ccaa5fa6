/*
 * Draws the achievement demo screen with IMGUI: one button triggers the achievement behind a fixed
 * key, another shows a toast, and both log their callbacks.
 */
using UnityEngine;
using Fentaza.Framework;

public class AchievementDemoView : BaseDemoView
{
	const string achievementKey = "evolve_1";

	public AchievementDemoView()
	{
		type = DemoViewType.Achievement;
	}

	public override void Render()
	{
		if (GUILayout.Button("Trigger Achievement " + achievementKey, TTUIUtility.buttonLayoutOption))
		{
			string achievementId;
			// The settings map the fixed key to the id the SDK expects.
			FentazaAchievementSettings.TryGetAchievementId(achievementKey, out achievementId);
			FentazaSDK.Achievement.TriggerAchievement(achievementId, isSuccess => Debug.Log("Trigger Achievement : " + isSuccess));
		}
		if (GUILayout.Button("Show Toast", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Achievement.ShowToast(() => Debug.Log("Toast Clicked"));
		}
		RenderBack();
	}
}
