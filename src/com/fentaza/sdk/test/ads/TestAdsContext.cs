using strange.extensions.context.impl;
using UnityEngine;
using Fentaza.Framework;

namespace com.fentaza.sdk.test.ads
{
	/// <summary>
	/// The test-ads scene: the three ad services by provider name, the start signal (which logs and
	/// then initialises the ads) and the test view's mediator.
	/// </summary>
	public class TestAdsContext : MVCSContext
	{
		public TestAdsContext (MonoBehaviour view) : base (view)
		{
		}

		protected override void mapBindings ()
		{
			injectionBinder.Bind<IAdsService> ().To<GoogleMobileAdsService> ().ToSingleton ().ToName (AdsProvider.GoogleMobileAds);
			injectionBinder.Bind<IAdsService> ().To<ChartboostAdsService> ().ToSingleton ().ToName (AdsProvider.Chartboost);
			injectionBinder.Bind<IAdsService> ().To<UnityAdsService> ().ToSingleton ().ToName (AdsProvider.UnityAds);

			commandBinder.Bind<TestAdsStartSignal> ().To<TestAdsStartCommand> ().To<InitAdsCommand> ().InSequence ().Once ();

			mediationBinder.Bind<TestAdsView> ().To<TestAdsMediator> ();
		}

		public override void Launch ()
		{
			injectionBinder.GetInstance<TestAdsStartSignal> ().Dispatch ();
		}
	}
}
