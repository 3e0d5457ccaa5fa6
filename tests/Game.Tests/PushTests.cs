using Amazon.SimpleNotificationService;
using Xunit;

namespace Game.Tests
{
	/// <summary>F16: push notifications from the demo's view, through the push stand-ins (GCM, Amazon SNS).</summary>
	public class PushTests : MiscTest
	{
		public PushTests()
		{
			AmazonSimpleNotificationServiceClient.TestEndpoints.Clear();
		}

		public override void Dispose()
		{
			GCM.TestRegistrationId = "test-gcm-registration-id";
			AmazonSimpleNotificationServiceClient.TestEndpoints.Clear();
			base.Dispose();
		}

		[Fact] // F16
		public void DemoRegistersTheDeviceWithThePushServiceAndRemovesIt()
		{
			Start("demo");
			Press("PushNotification", "Register Push Notification");
			Host.Step();
			string endpoint = Assert.Single(AmazonSimpleNotificationServiceClient.TestEndpoints);
			Assert.EndsWith("/test-gcm-registration-id", endpoint);

			Press("Unregister Push Notification");
			Assert.Empty(AmazonSimpleNotificationServiceClient.TestEndpoints);
		}

		[Fact] // F16: a device without a registration id gets no endpoint, and there is then nothing to remove
		public void NoRegistrationIdCreatesNoEndpointAndUnregisterThenDoesNothing()
		{
			GCM.TestRegistrationId = null;
			Start("demo");
			Press("PushNotification", "Register Push Notification");
			Host.Step();
			Assert.Contains("[Push] No device registration id", Log);
			Assert.Empty(AmazonSimpleNotificationServiceClient.TestEndpoints);

			Press("Unregister Push Notification");
			Assert.DoesNotContain("[Amazon SNS stand-in] delete endpoint", Log);
		}
	}
}
