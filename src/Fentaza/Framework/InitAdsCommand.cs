/*
 * Strange command that initializes the three ad providers, each injected under its AdsProvider
 * name, in the order Google, Chartboost, Unity.
 */
using strange.extensions.command.impl;
using UnityEngine.SceneManagement;
using strange.extensions.context.api;
using UnityEngine;

namespace Fentaza.Framework
{	
	public class InitAdsCommand : Command
	{
		[Inject(AdsProvider.GoogleMobileAds)]
		public IAdsService googleService { get; set; }

		[Inject(AdsProvider.Chartboost)]
		public IAdsService chartboostService { get; set; }

		[Inject(AdsProvider.UnityAds)]
		public IAdsService unityService { get; set; }

		public override void Execute()
		{
			Debug.Log ("Initiating Ads System");
			// The Init calls run synchronously between Retain and Release, so the command finishes
			// as soon as the third Init returns.
			Retain ();
			googleService.Init ();
			chartboostService.Init ();
			unityService.Init ();

			Release ();
		}


	}

}
