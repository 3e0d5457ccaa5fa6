/*
 * Holds one device's push registration data: Cognito identity, endpoint ARN, APNs token and GCM
 * id.
 */
namespace Fentaza.Framework
{
	public class PushNotificationModel 
	{
		public PushNotificationModel() 
		{
		}
		
		public string cognitoId	{ get; set;	}
		public string pushArn {	get; set; }
		public string apnsToken { get; set; }
		public string gcmRegistrationId	{ get; set; }
	}
}
