using strange.extensions.context.impl;

namespace com.fentaza.sdk.test.ads
{
	/// <summary>
	/// Root of the test-ads scene; TestAdsView sits under it.
	/// </summary>
	public class TestAdsContextView : ContextView
	{
		void Awake ()
		{
			context = new TestAdsContext (this);
		}
	}
}
