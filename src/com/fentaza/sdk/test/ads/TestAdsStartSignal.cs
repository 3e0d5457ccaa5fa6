/*
 * Parameterless signal type with no members beyond its Signal base.
 */
using strange.extensions.signal.impl;

namespace com.fentaza.sdk.test.ads
{
	public class TestAdsStartSignal : Signal
	{
	}
}
