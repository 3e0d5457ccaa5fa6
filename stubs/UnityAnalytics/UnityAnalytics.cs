// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics.UnityAnalytics, SexEnum; and the
// UnityEngine.Analytics namespace): a plain stand-in that prints each call.
using System.Collections.Generic;

namespace UnityEngine.Cloud.Analytics
{
	public enum SexEnum { M, F, U }

	public enum AnalyticsResult { Ok }

	public static class UnityAnalytics
	{
		public static AnalyticsResult StartSDK(string appId)
		{
			Debug.Log("[Unity Analytics stand-in] StartSDK " + appId);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			var parts = new List<string>();
			if (eventData != null)
				foreach (var pair in eventData)
					parts.Add(pair.Key + "=" + pair.Value);
			Debug.Log("[Unity Analytics stand-in] CustomEvent " + customEventName + " {" + string.Join(", ", parts) + "}");
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Debug.Log("[Unity Analytics stand-in] Transaction " + productId + " " + amount + " " + currency);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult SetUserGender(SexEnum gender)
		{
			Debug.Log("[Unity Analytics stand-in] SetUserGender " + gender);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult SetUserBirthYear(int birthYear)
		{
			Debug.Log("[Unity Analytics stand-in] SetUserBirthYear " + birthYear);
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Analytics
{
	/// <summary>Only here so that `using UnityEngine.Analytics;` resolves. It must hold no CustomEvent or
	/// MonetizationEvent, which would clash with the Amazon analytics names in the same file.</summary>
	public static class AnalyticsNamespace
	{
	}
}
