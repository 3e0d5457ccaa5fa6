/*
 * Registers the device through the injected push service asynchronously, then copies the returned
 * tokens and ARN into the shared injected model.
 */
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class RegisterDeviceToAmazonPushCommand : Command
	{
		[Inject]
		public PushNotificationModel model{ get; set; }

		[Inject]
		public IPushNotificationService service{ get; set; }
		
		public RegisterDeviceToAmazonPushCommand() : base() 
		{
		}

		public override void Execute() 
		{ 
			// Retain keeps the command alive until the callback calls Release or Fail.
			Retain();
			service.Register(OnRegistrationComplete);
		}

		private void OnRegistrationComplete(PushNotificationModel model)
		{	
			// A null result marks the command failed and leaves the model unchanged.
			if(model == null)
			{
				Fail();
				return;
			}

			this.model.apnsToken = model.apnsToken;
			this.model.gcmRegistrationId = model.gcmRegistrationId;
			this.model.pushArn = model.pushArn;

			Release();
		}
	}
}
