// Stand-in for the BestHTTP HTTP client (BestHTTP.HTTPRequest): a small replacement that hands each request to
// System.Net.Http and delivers the callback on the engine stand-in's frame loop (UnityEngine.UnityHost.Post).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP.Authentication;

namespace BestHTTP
{
	public enum HTTPMethods { Get, Post, Put, Delete }

	public enum HTTPRequestStates { Initial, Processing, Finished, Error, Aborted }

	public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

	/// <summary>
	/// One HTTP request. Send() runs it on a background task; the callback then runs during the next
	/// UnityHost.Step, never on another thread. A coroutine may yield the request itself: it waits until the
	/// callback has run. A failed connection calls back with a null response (State Error); Abort() makes the
	/// callback see State Aborted and a null response.
	/// </summary>
	public class HTTPRequest : IEnumerator
	{
		/// <summary>Where every request goes: an in-process handler (tests, the backend stand-in), or null for the real network.</summary>
		public static HttpMessageHandler Handler;

		static readonly HttpClient network = new HttpClient();

		readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
		CancellationTokenSource cancel;
		bool callbackDone;

		public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
		{
		}

		public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
		{
			Uri = uri;
			MethodType = methodType;
			Callback = callback;
			State = HTTPRequestStates.Initial;
		}

		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; set; }
		public OnRequestFinishedDelegate Callback { get; set; }
		public byte[] RawData { get; set; }
		public Credentials Credentials { get; set; }
		public HTTPRequestStates State { get; private set; }
		public HTTPResponse Response { get; private set; }
		public Exception Exception { get; private set; }

		public void SetHeader(string name, string value)
		{
			headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
			headers.Add(new KeyValuePair<string, string>(name, value));
		}

		public HTTPRequest Send()
		{
			if (State != HTTPRequestStates.Initial)
				return this;
			State = HTTPRequestStates.Processing;
			cancel = new CancellationTokenSource();
			HttpRequestMessage message = BuildMessage();
			HttpMessageHandler handler = Handler;
			CancellationToken token = cancel.Token;
			Task task = Task.Run(async () =>
			{
				HTTPResponse response = null;
				Exception error = null;
				try
				{
					HttpClient client = handler == null ? network : new HttpClient(handler, false);
					using (HttpResponseMessage answer = await client.SendAsync(message, token).ConfigureAwait(false))
					{
						byte[] data = answer.Content == null ? new byte[0] : await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, data);
					}
				}
				catch (Exception e)
				{
					error = e;
				}
				UnityEngine.UnityHost.Post(() => Finish(response, error));
			});
			// in-process server: the answer is queued before Send returns, so it arrives on the next frame whatever the host's pace;
			// a handler that does not answer at once is not waited for (the caller's own time-out then applies)
			if (handler != null) task.Wait(TimeSpan.FromSeconds(1));
			return this;
		}

		public void Abort()
		{
			if (State >= HTTPRequestStates.Finished)
				return;
			bool sent = State != HTTPRequestStates.Initial;
			State = HTTPRequestStates.Aborted;
			if (sent)
				cancel.Cancel();
			else
				UnityEngine.UnityHost.Post(() => Finish(null, null));
		}

		HttpRequestMessage BuildMessage()
		{
			var message = new HttpRequestMessage(ToHttpMethod(MethodType), Uri);
			if (RawData != null)
				message.Content = new ByteArrayContent(RawData);
			bool hasAuthorization = false;
			foreach (var header in headers)
			{
				if (string.Equals(header.Key, "Authorization", StringComparison.OrdinalIgnoreCase))
					hasAuthorization = true;
				if (message.Headers.TryAddWithoutValidation(header.Key, header.Value))
					continue;
				if (message.Content == null)
					message.Content = new ByteArrayContent(new byte[0]);
				message.Content.Headers.Remove(header.Key);
				message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}
			if (!hasAuthorization && Credentials != null && Credentials.Type == AuthenticationTypes.Basic)
			{
				string pair = Credentials.UserName + ":" + Credentials.Password;
				message.Headers.TryAddWithoutValidation("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(pair)));
			}
			return message;
		}

		static HttpMethod ToHttpMethod(HTTPMethods method)
		{
			switch (method)
			{
				case HTTPMethods.Post: return HttpMethod.Post;
				case HTTPMethods.Put: return HttpMethod.Put;
				case HTTPMethods.Delete: return HttpMethod.Delete;
				default: return HttpMethod.Get;
			}
		}

		// Runs on the frame loop: sets the outcome, then calls back once.
		void Finish(HTTPResponse response, Exception error)
		{
			if (callbackDone)
				return;
			callbackDone = true;
			if (State == HTTPRequestStates.Aborted)
			{
				response = null;
			}
			else if (response == null)
			{
				Exception = error;
				State = HTTPRequestStates.Error;
			}
			else
			{
				Response = response;
				State = HTTPRequestStates.Finished;
			}
			if (Callback != null)
				Callback(this, response);
		}

		// IEnumerator: a coroutine yielding this request waits until it has finished and called back.
		public object Current { get { return null; } }
		public bool MoveNext() { return !callbackDone; }
		public void Reset() { }
	}
}
