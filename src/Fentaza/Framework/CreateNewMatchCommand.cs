/*
 * Creates a match between the local player as attacker and a chosen defender on a leaderboard by
 * POSTing a JSON body, then hands the server's match back through the injected callback. Execute
 * retains the command and sends the request, and OnRequestComplete or OnError releases it. On 201
 * Created the callback receives a partly filled TTMatchModel. On any other status, a transport
 * error or a response missing an expected key, Fail gives the callback null.
 */
using System;
using System.Net;
using System.Text;
using UnityEngine;
using LitJson;
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public class CreateNewMatchCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public ITTPlayerProfile playerProfile { get; set; }
		
		[Inject]
		public IAuthenticationToken token { get; set; }
		
		[Inject]
		public string leaderboardId { get; set; }

		[Inject]
		public TTPlayerModel defender { get; set; }

		[Inject]
		public Action<TTMatchModel> callback { get; set; }
		
		public CreateNewMatchCommand()
		{
		}
		
		public override void Execute ()
		{
			Retain ();

			if	(Debug.isDebugBuild)
			{
				Debug.Log("[Match] Creating New Match");
			}

			// The body is a JSON object of attacker id, defender id and leaderboard id, sent UTF-8
			// encoded as the raw request data.
			Dictionary<string, object> buildParam = new Dictionary<string, object>();
			buildParam.Add("attacker", playerProfile.ObjectID);
			buildParam.Add("defender", defender.ObjectID);
			buildParam.Add("leaderboard", leaderboardId);

			// Add parameter data
			string paramData = JsonMapper.ToJson(buildParam);

			// Encode parameter data to raw bytes
			byte[] encodedData = Encoding.UTF8.GetBytes(paramData);

			// Construct network call
			string ep = "https://api.matchservice.example/api/player/matches";

			ITTRestService req = injectionBinder.GetInstance<ITTRestService>();
			req.SetRequest(new Uri(ep), TThttpMethod.Post, OnRequestComplete, OnError);
			req.SetHeader("Authorization", "Bearer " + token.membershipToken);
			req.SetHeader("Content-Type", "application/json");
			req.SetHeader("Device-ID", DeviceInfo.GetUniqueID());			
			req.SetHeader("Language", TTLocale.Language);
			req.SetHeader("Country", TTLocale.Country);
			req.RawData = encodedData;

			// Send Request
			req.Send();
		}

		private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
		{
			// Only 201 Created is success; a 200 would fall to the failure branch.
			if	(statusCode == HttpStatusCode.Created)
			{
				// Success result
				if	(Debug.isDebugBuild)
				{
					Debug.Log("[Match] Request Complete");
				}

				// Retrieve parts of the match
				JsonData responseData = JsonMapper.ToObject(responseText);

				try
				{
					// Only id, attacker id, defender id and status are read, so Leaderboard stays
					// null and both scores keep the constructor's -1.
					TTMatchModel model = new TTMatchModel();
					model.ObjectID = (string) responseData["_id"];
					model.Attacker = new TTPlayerModel() { ObjectID = (string) responseData["attacker"] };
					model.Defender = new TTPlayerModel() { ObjectID = (string) responseData["defender"] };
					model.Status = (string) responseData["status"];

					// Invoke callback
					if	(callback != null)
					{
						callback(model);
					}

				}
				catch (KeyNotFoundException)
				{
					// A missing key among those four lands here, so the caller gets null instead
					// of a partial model.
					Fail ();
				}
			}
			else
			{
				// Fail result
				string errMsg = statusCode + "-" + responseText;

				if	(Debug.isDebugBuild)
				{
					Debug.LogWarning("[Match] Cannot create match! : " + errMsg);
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

		public override void Fail()
		{
			base.Fail();

			if  (callback != null)
			{
				callback(null);
			}
		}
	}
}
