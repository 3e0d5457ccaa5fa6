/*
 * Parameterless signal type declaring nothing beyond its Signal base.
 */
using strange.extensions.signal.impl;

namespace com.fentaza.sdk.test.analytics
{
	public class TestAnalyticsStartSignal : Signal
	{
	}
}
