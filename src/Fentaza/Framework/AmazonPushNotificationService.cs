/*
 * Registers the device for push messages in two asynchronous steps: GCM first supplies a
 * registration id, then Amazon SNS creates a platform endpoint for that token. The endpoint ARN is
 * kept in _endpointArn, which is what Unregister deletes. The SNS client uses Cognito credentials
 * in the US East 1 region and is built once and reused. A failure at either step hands null to the
 * callback instead of a model.
 */
using System;
using UnityEngine;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.SimpleNotificationService;
using Amazon.SimpleNotificationService.Model;

namespace Fentaza.Framework
{
	/// <summary>
	/// Push registration through Amazon SNS: gets the device's GCM registration id, then creates
	/// the SNS platform endpoint for it under the app's application ARN (FentazaAmazonSettings).
	/// Unregister deletes that endpoint.
	/// </summary>
	public class AmazonPushNotificationService : IPushNotificationService
	{
		private RegionEndpoint regionEndPoint = RegionEndpoint.USEast1;
		private AmazonSimpleNotificationServiceClient _client;
		private string _endpointArn;

		/// <summary>
		/// Built on first use, so constructing the service makes no AWS calls.
		/// </summary>
		private AmazonSimpleNotificationServiceClient Client {
			get {
				if (_client == null) {
					CognitoAWSCredentials credentials = new CognitoAWSCredentials(FentazaAmazonSettings.IDENTITY_POOL_ID, regionEndPoint);
					_client = new AmazonSimpleNotificationServiceClient(credentials, regionEndPoint);
				}
				return _client;
			}
		}

		public void Register(Action<PushNotificationModel> callback)
		{
			GCM.Register((string registrationId) => {
				if (string.IsNullOrEmpty(registrationId)) {
					Debug.LogWarning("[Push] No device registration id");
					callback(null);
					return;
				}

				CreatePlatformEndpointRequest request = new CreatePlatformEndpointRequest {
					Token = registrationId,
					PlatformApplicationArn = FentazaAmazonSettings.APPLICATION_ARN
				};
				Client.CreatePlatformEndpointAsync(request, (result) => {
					if (result.Exception != null) {
						Debug.LogWarning("[Push] Endpoint not created: " + result.Exception.Message);
						callback(null);
						return;
					}

					_endpointArn = result.Response.EndpointArn;
					callback(new PushNotificationModel {
						gcmRegistrationId = registrationId,
						pushArn = _endpointArn
					});
				});
			}, FentazaAmazonSettings.GOOGLE_CONSOLE_PROJECT_ID);
		}

		public void Unregister()
		{
			// Nothing to delete if Register never succeeded or Unregister has already run.
			if (string.IsNullOrEmpty(_endpointArn)) return;

			Client.DeleteEndpointAsync(new DeleteEndpointRequest { EndpointArn = _endpointArn }, (result) => {
				if (result.Exception != null) {
					Debug.LogWarning("[Push] Endpoint not deleted: " + result.Exception.Message);
				}
			});
			// Cleared at once without waiting for the delete result, so a failed delete is only
			// logged and a second call returns early.
			_endpointArn = null;
		}
	}
}
