/*
 * A parameterless StrangeIoC signal, so dispatching it carries no payload.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class RegisterPushNotificationSignal : Signal 
	{
		public RegisterPushNotificationSignal() 
		{
		}
	}
}
