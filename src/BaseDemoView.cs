using UnityEngine;
using Fentaza.Framework;

/// <summary>
/// The SDK demo's screens, one per area of FentazaSDK; DemoViewManager creates each once.
/// </summary>
public enum DemoViewType
{
	Main,
	Achievement,
	Advertisement,
	CloudSave,
	Gifting,
	LeaderboardScore,
	SocialFeature,
	ServerTime,
	LocalNativeNotification,
	Analytics,
	IAP,
	Crashlytics,
	PushNotification
}

/// <summary>
/// One demo screen, drawn with IMGUI from DemoViewManager.OnGUI. Each subclass sets type to its
/// own value so the manager finds it again.
/// </summary>
public abstract class BaseDemoView
{
	public DemoViewType type;

	public virtual void OnEnter()
	{
		Debug.Log("Demo view : " + type);
	}

	public virtual void OnExit()
	{
	}

	public abstract void Render();

	/// <summary>The way back to the main screen, drawn by every area view.</summary>
	protected void RenderBack()
	{
		GUILayout.Space(15);
		if (GUILayout.Button("Back", TTUIUtility.buttonLayoutOption))
		{
			DemoViewManager.Instance.ChangeView(DemoViewType.Main);
		}
	}
}
