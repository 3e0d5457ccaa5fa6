// Stand-in for the crash-reporting plugin (Fabric.Crashlytics.Crashlytics) behind the SDK's crash commands:
// a plain stand-in. It does not crash the process or open a form: each call is printed and kept in TestLog.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Crashlytics
{
	public static class Crashlytics
	{
		/// <summary>"crash" / "feedback", one line per call.</summary>
		public static readonly List<string> TestLog = new List<string>();

		public static void ForceCrash()
		{
			Debug.Log("[Crashlytics stand-in] forced crash (recorded, the process keeps running)");
			TestLog.Add("crash");
		}

		public static void ShowFeedback()
		{
			Debug.Log("[Crashlytics stand-in] feedback form shown");
			TestLog.Add("feedback");
		}
	}
}
