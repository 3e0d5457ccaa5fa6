/*
 * Command that only logs a message when executed.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace com.fentaza.sdk.test.ads
{
	public class TestAdsStartCommand : Command
	{
		public override void Execute ()
		{
			Debug.Log ("Start Test Ads");
		}
	}
}
