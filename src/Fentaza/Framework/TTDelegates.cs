/*
 * Callback signatures for REST results, REST errors, and notification taps that hand over the
 * notification's string data.
 */
using System.Collections.Generic;
using System.Net;

namespace Fentaza.Framework
{
	public delegate void delegateTTrestResponse(HttpStatusCode statusCode, string responseText);

	public delegate void delegateTTrestError(string errorMessage);

	public delegate void NativeNotificationHandler(Dictionary<string, string> userData);
}
