/*
 * Asks the injected push service to unregister the device and finishes at once without waiting for
 * any result.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class UnregisterDeviceFromAmazonPushCommand : Command
	{
		[Inject]
		public IPushNotificationService service{ get; set; }
		
		public UnregisterDeviceFromAmazonPushCommand() : base() 
		{
		}
		
		public override void Execute() 
		{ 
			service.Unregister();
		}
	}
}
