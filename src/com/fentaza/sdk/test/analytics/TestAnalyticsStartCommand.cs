/*
 * Command whose only action is logging a test message on execution.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace com.fentaza.sdk.test.analytics
{
	public class TestAnalyticsStartCommand : Command
	{
		public override void Execute ()
		{
			Debug.Log ("Test Analytics");
		}
	}
}
