using System;

namespace Fentaza.Framework
{
	/// <summary>
	/// One REST request at a time: SetRequest, then headers and body, then Send.
	/// </summary>
	public interface ITTRestService
	{
		void SetRequest(Uri uri, TThttpMethod methodType, delegateTTrestResponse callback, delegateTTrestError onError);
		void SetHeader(string name, string value);
		byte[] RawData { get; set; }
		void Send();
	}
}
