// Stand-in for the device push registration (Amazon SNS / GCM) behind the SDK's AmazonPushNotificationService:
// a plain stand-in. Register answers on a later frame with a registration id and an endpoint ARN; every call is
// printed and kept in TestLog.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Amazon.SimpleNotificationService
{
	public static class AmazonPush
	{
		/// <summary>"register &lt;registrationId&gt;" / "unregister &lt;registrationId&gt;", one line per call.</summary>
		public static readonly List<string> TestLog = new List<string>();

		static int nextDevice;

		public static bool IsRegistered { get; private set; }
		public static string RegistrationId { get; private set; }
		public static string EndpointArn { get; private set; }

		/// <summary>Registers the device; onRegistered(registrationId, endpointArn) runs on a later frame.</summary>
		public static void Register(Action<string, string> onRegistered)
		{
			if (!IsRegistered)
			{
				RegistrationId = "test-registration-" + (++nextDevice);
				EndpointArn = "arn:aws:sns:us-east-1:000000000000:endpoint/GCM/test/" + RegistrationId;
				IsRegistered = true;
			}
			Debug.Log("[Push stand-in] register " + RegistrationId);
			TestLog.Add("register " + RegistrationId);
			string id = RegistrationId, arn = EndpointArn;
			UnityHost.Post(() =>
			{
				if (onRegistered != null)
					onRegistered(id, arn);
			});
		}

		public static void Unregister()
		{
			Debug.Log("[Push stand-in] unregister " + RegistrationId);
			TestLog.Add("unregister " + RegistrationId);
			IsRegistered = false;
			RegistrationId = null;
			EndpointArn = null;
		}
	}
}
