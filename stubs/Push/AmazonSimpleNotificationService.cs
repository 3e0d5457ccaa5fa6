// Stand-in for the push-notification SDKs behind the SDK's AmazonPushNotificationService: the GCM device
// registration (global GCM class) and Amazon SNS (Amazon.SimpleNotificationService, its Model namespace, and
// Amazon.Runtime's async result types). A plain stand-in: answers come on a later frame
// (UnityEngine.UnityHost.Post), each call is printed, and the live endpoints are kept in TestEndpoints.
using System;
using System.Collections.Generic;
using Amazon.Runtime;
using Amazon.SimpleNotificationService.Model;
using UnityEngine;

public static class GCM
{
	/// <summary>The registration id the device gets; null or empty = registration fails (the callback gets null).</summary>
	public static string TestRegistrationId = "test-gcm-registration-id";

	public static void Register(Action<string> onRegister, params string[] senderIds)
	{
		string id = TestRegistrationId;
		Debug.Log("[GCM stand-in] Register for sender " + string.Join(",", senderIds) + ": " + (string.IsNullOrEmpty(id) ? "no id" : id));
		UnityHost.Post(() => { if (onRegister != null) onRegister(id); });
	}
}

namespace Amazon.Runtime
{
	public class AmazonServiceResult<TRequest, TResponse>
	{
		public AmazonServiceResult(TRequest request, TResponse response, Exception exception)
		{
			Response = response;
			Exception = exception;
		}

		public TResponse Response { get; private set; }
		public Exception Exception { get; private set; }
	}

	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);
}

namespace Amazon.SimpleNotificationService.Model
{
	public class CreatePlatformEndpointRequest
	{
		public string Token { get; set; }
		public string PlatformApplicationArn { get; set; }
	}

	public class CreatePlatformEndpointResponse
	{
		public string EndpointArn { get; set; }
	}

	public class DeleteEndpointRequest
	{
		public string EndpointArn { get; set; }
	}

	public class DeleteEndpointResponse
	{
	}
}

namespace Amazon.SimpleNotificationService
{
	public class AmazonSimpleNotificationServiceClient
	{
		/// <summary>The endpoint ARNs created and not yet deleted, in this process.</summary>
		public static readonly List<string> TestEndpoints = new List<string>();

		public AmazonSimpleNotificationServiceClient(AWSCredentials credentials, RegionEndpoint region)
		{
		}

		/// <summary>The endpoint is "&lt;application ARN&gt;/&lt;token&gt;"; creating it again for the same token gives the same one.</summary>
		public void CreatePlatformEndpointAsync(CreatePlatformEndpointRequest request,
			AmazonServiceCallback<CreatePlatformEndpointRequest, CreatePlatformEndpointResponse> callback)
		{
			string arn = (request.PlatformApplicationArn ?? "") + "/" + request.Token;
			Debug.Log("[Amazon SNS stand-in] create endpoint " + arn);
			if (!TestEndpoints.Contains(arn))
				TestEndpoints.Add(arn);
			var result = new AmazonServiceResult<CreatePlatformEndpointRequest, CreatePlatformEndpointResponse>(
				request, new CreatePlatformEndpointResponse { EndpointArn = arn }, null);
			UnityHost.Post(() => { if (callback != null) callback(result); });
		}

		public void DeleteEndpointAsync(DeleteEndpointRequest request,
			AmazonServiceCallback<DeleteEndpointRequest, DeleteEndpointResponse> callback)
		{
			Debug.Log("[Amazon SNS stand-in] delete endpoint " + request.EndpointArn);
			TestEndpoints.Remove(request.EndpointArn);
			var result = new AmazonServiceResult<DeleteEndpointRequest, DeleteEndpointResponse>(request, new DeleteEndpointResponse(), null);
			UnityHost.Post(() => { if (callback != null) callback(result); });
		}
	}
}
