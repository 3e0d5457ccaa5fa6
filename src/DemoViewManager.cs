/*
 * Drives a demo menu drawn with Unity's immediate-mode GUI. A singleton manager caches one view
 * object per DemoViewType and tracks the current and previous views. ChangeView either reuses a
 * cached view or builds one from the type switch, then calls OnExit on the old view and OnEnter on
 * the new one. OnGUI renders only the current view, Start opens the Main view, and SDK view-state
 * changes are logged while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

using Fentaza.Framework;

public class DemoViewManager : MonoBehaviour {

	private static DemoViewManager _instance;
	public static DemoViewManager Instance
	{
		get
		{
			// Unity's overloaded bool check treats a destroyed component as false, so a destroyed
			// instance is also replaced. The scene is searched before a new GameObject is created.
			if(!_instance)
			{
				_instance = FindObjectOfType(typeof (DemoViewManager)) as DemoViewManager;
				
				if (!_instance)
				{
					GameObject go = new GameObject("Demo View Manager");
					_instance = go.AddComponent<DemoViewManager>();
				}
			}
			return _instance;
		}
	}
	private List<BaseDemoView> viewList=new List<BaseDemoView>();

	public BaseDemoView currentView { get; private set;}
	public BaseDemoView lastView { get; private set;}

	public void ChangeView(DemoViewType targetType)
	{
		// Requesting the view already shown returns early, so OnExit and OnEnter are not re-run on
		// it.
		if(currentView != null && targetType.Equals(currentView.type)) return;
		
		// Each view is created once and kept in viewList, so returning to a type reuses the same
		// object and its state.
		foreach(BaseDemoView iView in viewList)
		{
			if(iView.type  == targetType)
			{
				lastView = currentView;
				currentView = iView;
				lastView.OnExit();
				currentView.OnEnter();
				return;
			}
		}

		// A type value with no case below leaves newView null, and then nothing changes.
		BaseDemoView newView = null;

		switch(targetType)
		{
		case DemoViewType.Main:
			newView = new MainDemoView();
			break;

		case DemoViewType.Achievement:
			newView = new AchievementDemoView();
			break;
			
		case DemoViewType.Advertisement:
			newView = new AdsDemoView();
			break;
			
		case DemoViewType.CloudSave:
			newView = new CloudSaveDemoView();
			break;
			
		case DemoViewType.Gifting:
			newView = new GiftingDemoView();
			break;

		case DemoViewType.LeaderboardScore:
			newView = new LeaderboardDemoView();
			break; 

		case DemoViewType.SocialFeature:
			newView = new SocialDemoView();
			break;

		case DemoViewType.ServerTime:
			newView = new ServerTimeDemoView();
			break;
			
		case DemoViewType.LocalNativeNotification:
			newView = new NativeNotificationDemoView();
			break;

		case DemoViewType.Analytics:
			newView = new AnalyticsDemoView();
			break;

		case DemoViewType.IAP:
			newView = new IAPDemoView();
			break;

		case DemoViewType.Crashlytics:
			newView = new CrashlyticsDemoView();
			break;

		case DemoViewType.PushNotification:
			newView = new PushNotificationDemoView();
			break;
		
		}
		Debug.Log(newView);
		if(newView != null)
		{
			viewList.Add(newView);
			
			lastView = currentView;
			currentView = newView;
			// On the very first call there is no previous view to exit.
			if(lastView != null) lastView.OnExit();
			currentView.OnEnter();
		}
	}
	
	void Start()
	{
		Debug.Log("Start");
		ChangeView(DemoViewType.Main);
	}
	
	void OnGUI()
	{
	
		if (viewList == null) return;
		if(currentView==null)		return;	

		// Button text scales to 2% of screen height, truncated, so 1080 pixels gives 21.
		GUI.skin.button.fontSize = (int) (0.02f * Screen.height);
		currentView.Render(); 
	}

	void OnEnable () {
		FentazaSDK.onViewStateChangedEvent += OnFentazaViewStateChanged;
	}

	/// <summary>
	/// Removing the handler here balances the subscription made in OnEnable, so a disabled or
	/// destroyed component is not left attached to the SDK event.
	/// </summary>
	void OnDisable () {
		FentazaSDK.onViewStateChangedEvent -= OnFentazaViewStateChanged;
	}

	void OnFentazaViewStateChanged(bool isFentazaViewShown) {
		Debug.Log("Fentaza View State : " + isFentazaViewShown);
	}
}
