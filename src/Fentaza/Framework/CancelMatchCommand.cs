/*
 * Cancels a match on the server by POSTing to that match's cancel endpoint, then reports the
 * outcome through the injected bool callback. Execute retains the command and sends the request,
 * and OnRequestComplete or OnError later releases it. Both failure paths go through Fail, so the
 * callback receives false.
 */
using System;
using System.Net;
using UnityEngine;
using LitJson;

namespace Fentaza.Framework
{
	public class CancelMatchCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IAuthenticationToken token { get; set; }
		
		[Inject]
		public TTMatchModel cancelledMatch { get; set; }

		[Inject]
		public Action<bool> callback { get; set; }
		
		public CancelMatchCommand()
		{
		}
		
		public override void Execute ()
		{
			// Keeps the command alive past Execute until the asynchronous request answers and
			// Release is called.
			Retain ();

			if	(Debug.isDebugBuild)
			{
				Debug.Log("[Match] Cancelling Match");
			}

			// Construct network call
			string ep = "https://api.matchservice.example/api/player/matches/" + cancelledMatch.ObjectID + "/cancel";

			ITTRestService req = injectionBinder.GetInstance<ITTRestService>();
			req.SetRequest(new Uri(ep), TThttpMethod.Post, OnRequestComplete, OnError);
			req.SetHeader("Authorization", "Bearer " + token.membershipToken);
			req.SetHeader("Content-Type", "application/json");
			req.SetHeader("Device-ID", DeviceInfo.GetUniqueID());			
			req.SetHeader("Language", TTLocale.Language);
			req.SetHeader("Country", TTLocale.Country);
			
			// Send Request
			req.Send();
		}

		private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
		{
			// Only 200 OK counts as cancelled; any other status, including other 2xx codes, takes
			// the failure path.
			if	(statusCode == HttpStatusCode.OK)
			{
				// Success result
				if	(Debug.isDebugBuild)
				{
					Debug.Log("[Match] Match Cancelled");
				}

				if  (callback != null)
				{
					callback(true);
				}
			}
			else
			{
				// Fail result
				string errMsg = statusCode + "-" + responseText;
				
				if	(Debug.isDebugBuild)
				{
					Debug.LogWarning("[Match] Cannot Cancel Match! : " + errMsg);
				}
				
				Fail();
			}

			Release();
		}
		
		private void OnError(string errorMessage)
		{	
			Fail ();
			
			Release ();
		}

		/// <summary>
		/// Reports failure to the command framework, then hands false to the caller's callback.
		/// </summary>
		public override void Fail()
		{
			base.Fail();

			if  (callback != null)
			{
				callback(false);
			}

		}
	}
}
