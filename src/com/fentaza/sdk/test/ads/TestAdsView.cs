/*
 * Draws a column of IMGUI buttons and dispatches one parameterless signal per button; the view
 * itself calls no ad service. GUILayout.Button returns true only for the click's GUI event, so
 * each press dispatches once.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using strange.extensions.signal.impl;
using Fentaza.Framework;

namespace com.fentaza.sdk.test.ads
{
	public class TestAdsView : View
	{
		/// <summary>
		/// These are public fields so the mediator can attach listeners, and renaming one requires
		/// the matching change there.
		/// </summary>
		public Signal showGoogleInterstitial = new Signal();
		public Signal showGoogleBanner = new Signal();
		public Signal destroyGoogleBanner = new Signal();
		public Signal showChartboostInterstitial = new Signal();
		public Signal showChartboostVideo = new Signal();
		public Signal showUnityVideo = new Signal();

		void OnGUI()
		{
			if (GUILayout.Button("Show GOOGLE Interstitial Ads",TTUIUtility.buttonLayoutOption))
			{
				showGoogleInterstitial.Dispatch();
			}
			if (GUILayout.Button("Show GOOGLE Banner Ads",TTUIUtility.buttonLayoutOption))
			{
				showGoogleBanner.Dispatch();
			}
			if (GUILayout.Button("Destroy GOOGLE Banner Ads",TTUIUtility.buttonLayoutOption))
			{
				destroyGoogleBanner.Dispatch();
			}

			// The 15-pixel spaces split the buttons into Google, Chartboost and Unity groups.
			GUILayout.Space (15);
			if (GUILayout.Button("Show CHARTBOOST Interstitial Ads",TTUIUtility.buttonLayoutOption))
			{
				showChartboostInterstitial.Dispatch();
			}
			if (GUILayout.Button("Show CHARTBOOST Video Ads",TTUIUtility.buttonLayoutOption))
			{
				showChartboostVideo.Dispatch();
			}

			GUILayout.Space (15);
			if (GUILayout.Button("Show UNITY Video Ads",TTUIUtility.buttonLayoutOption))
			{
				showUnityVideo.Dispatch();
			}

		}
	}
}
