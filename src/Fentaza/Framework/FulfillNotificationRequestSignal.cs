using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    /// <summary>
    /// FulfillNotificationRequestSignal
    ///
    /// Description: Signal to Handle Fulfill Request Notification Items to API
    /// </summary>
    public class FulfillNotificationRequestSignal : Signal<bool,string>
	{
	}
}
