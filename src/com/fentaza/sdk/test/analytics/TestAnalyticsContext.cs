using strange.extensions.context.impl;
using UnityEngine;
using Fentaza.Framework;

namespace com.fentaza.sdk.test.analytics
{
	/// <summary>
	/// The test-analytics scene: the two analytics services by provider name and the start signal,
	/// which logs and then starts the analytics.
	/// </summary>
	public class TestAnalyticsContext : MVCSContext
	{
		public TestAnalyticsContext (MonoBehaviour view) : base (view)
		{
		}

		protected override void mapBindings ()
		{
			injectionBinder.Bind<IAnalyticsService> ().To<AmazonMobileAnalyticsService> ().ToSingleton ().ToName (AnalyticsProvider.Amazon);
			injectionBinder.Bind<IAnalyticsService> ().To<UnityAnalyticsService> ().ToSingleton ().ToName (AnalyticsProvider.Unity);

			commandBinder.Bind<TestAnalyticsStartSignal> ().To<TestAnalyticsStartCommand> ().To<InitAnalyticsCommand> ().InSequence ().Once ();
		}

		public override void Launch ()
		{
			injectionBinder.GetInstance<TestAnalyticsStartSignal> ().Dispatch ();
		}
	}
}
