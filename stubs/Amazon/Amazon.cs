// Stand-in for the AWS Mobile SDK for Unity (Amazon, Amazon.Runtime, Amazon.CognitoIdentity,
// Amazon.MobileAnalytics.MobileAnalyticsManager): a plain stand-in that prints each analytics call.
using System.Collections.Generic;
using Amazon.Runtime;
using UnityEngine;

namespace Amazon
{
	public class RegionEndpoint
	{
		/// <summary>
		/// Only one region here; the SDK's RegionEndpoint has one field per region.
		/// </summary>
		public static readonly RegionEndpoint USEast1 = new RegionEndpoint("us-east-1");

		RegionEndpoint(string systemName)
		{
			SystemName = systemName;
		}

		public string SystemName { get; private set; }
	}

	/// <summary>The SDK's scene component; it only has to exist in the scene.</summary>
	public class UnityInitializer : MonoBehaviour
	{
	}
}

namespace Amazon.Runtime
{
	public abstract class AWSCredentials
	{
	}
}

namespace Amazon.CognitoIdentity
{
	public class CognitoAWSCredentials : AWSCredentials
	{
		/// <summary>
		/// The region is dropped here; the SDK's credentials use it to call Cognito.
		/// </summary>
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
			IdentityPoolId = identityPoolId;
		}

		public string IdentityPoolId { get; private set; }
	}
}

namespace Amazon.MobileAnalytics.MobileAnalyticsManager
{
	public class CustomEvent
	{
		readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
		readonly Dictionary<string, double> metrics = new Dictionary<string, double>();

		public CustomEvent(string eventType)
		{
			EventType = eventType;
		}

		public string EventType { get; private set; }

		public void AddAttribute(string attributeName, string attributeValue)
		{
			attributes[attributeName] = attributeValue;
		}

		public void AddMetric(string metricName, double metricValue)
		{
			metrics[metricName] = metricValue;
		}

		public override string ToString()
		{
			var parts = new List<string>();
			foreach (var pair in attributes)
				parts.Add(pair.Key + "=" + pair.Value);
			foreach (var pair in metrics)
				parts.Add(pair.Key + "=" + pair.Value);
			return EventType + " {" + string.Join(", ", parts) + "}";
		}
	}

	public class MonetizationEvent : CustomEvent
	{
		public MonetizationEvent() : base("_monetization.purchase")
		{
		}

		public double Quantity { get; set; }
		public double ItemPrice { get; set; }
		public string ProductId { get; set; }
		public string Currency { get; set; }
		public string Store { get; set; }
		public string TransactionId { get; set; }

		public override string ToString()
		{
			return base.ToString() + " " + ProductId + " x" + Quantity + " " + ItemPrice + " " + Currency + " " + Store + " " + TransactionId;
		}
	}

	public class MobileAnalyticsManager
	{
		static readonly Dictionary<string, MobileAnalyticsManager> instances = new Dictionary<string, MobileAnalyticsManager>();

		readonly string appId;

		MobileAnalyticsManager(string appId)
		{
			this.appId = appId;
		}

		/// <summary>
		/// Credentials are ignored here; the SDK's manager uses them to send events.
		/// </summary>
		public static MobileAnalyticsManager GetOrCreateInstance(AWSCredentials credentials, RegionEndpoint regionEndpoint, string appId)
		{
			string key = appId ?? "";
			MobileAnalyticsManager manager;
			if (!instances.TryGetValue(key, out manager))
			{
				Debug.Log("[Amazon Mobile Analytics stand-in] instance for " + appId + " in " + regionEndpoint.SystemName);
				instances[key] = manager = new MobileAnalyticsManager(appId);
			}
			return manager;
		}

		public void AddClientContextCustomAttribute(string key, string value)
		{
			Debug.Log("[Amazon Mobile Analytics stand-in] client context " + key + "=" + value);
		}

		/// <summary>
		/// Only logs; the SDK's manager queues the event for delivery to the service.
		/// </summary>
		public void RecordEvent(CustomEvent customEvent)
		{
			Debug.Log("[Amazon Mobile Analytics stand-in] RecordEvent " + customEvent);
		}

		public void PauseSession()
		{
			Debug.Log("[Amazon Mobile Analytics stand-in] PauseSession " + appId);
		}

		public void ResumeSession()
		{
			Debug.Log("[Amazon Mobile Analytics stand-in] ResumeSession " + appId);
		}
	}
}
