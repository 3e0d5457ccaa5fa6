// Stand-in for the BestHTTP HTTP client (BestHTTP.HTTPResponse): the status and body of a finished request.
using System.Text;
using UnityEngine;

namespace BestHTTP
{
	public class HTTPResponse
	{
		public HTTPResponse(int statusCode, string message, byte[] data)
		{
			StatusCode = statusCode;
			Message = message;
			Data = data;
		}

		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public bool IsSuccess { get { return StatusCode >= 200 && StatusCode < 300; } }
		public byte[] Data { get; private set; }
		public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }
		/// <summary>The engine stand-in's blank texture placeholder when a body came back (no image decoding), else null.</summary>
		public Texture2D DataAsTexture2D { get { return Data == null || Data.Length == 0 ? null : new Texture2D(); } }
	}
}
