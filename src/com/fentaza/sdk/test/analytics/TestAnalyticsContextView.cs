using strange.extensions.context.impl;

namespace com.fentaza.sdk.test.analytics
{
	/// <summary>
	/// Root of the test-analytics scene.
	/// </summary>
	public class TestAnalyticsContextView : ContextView
	{
		void Awake ()
		{
			context = new TestAnalyticsContext (this);
		}
	}
}
