/*
 * Submits the local score for a match with a PUT to that match's endpoint and ends matchmaking. On
 * 201 Created it copies the server's result fields into the submitted match before passing it to
 * the callback. Execute retains the command, and OnRequestComplete or OnError releases it. Failure
 * statuses and transport errors go through Fail, which passes null to the callback.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using LitJson;
using UnityEngine;

namespace Fentaza.Framework
{
	public class SubmitMatchCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public ITTPlayerProfile playerProfile { get; set; }
		
		[Inject]
		public IAuthenticationToken token { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKconfig { get; set; }

		[Inject]
		public TTMatchModel submittedMatch { get; set; }

		[Inject]
		public int score { get; set; }

		[Inject]
		public Action<TTMatchModel> callback { get; set; }
		
		public SubmitMatchCommand()
		{
		}
		
		public override void Execute ()
		{
			Retain ();

			if	(Debug.isDebugBuild)
			{
				Debug.Log("[Match] Submitting Match Score");
			}

			Dictionary<string, object> buildParam = new Dictionary<string, object>();
			// The score is sent as a JSON string, not a number; for example, 1200 becomes
			// {"score":"1200"}.
			buildParam.Add("score", score.ToString());
			
			// Add parameter data
			string paramData = JsonMapper.ToJson(buildParam);
			
			// Encode parameter data to raw bytes
			byte[] encodedData = Encoding.UTF8.GetBytes(paramData);

			// Construct network call
			string ep = "https://api.matchservice.example/api/player/matches/" + submittedMatch.ObjectID;

			ITTRestService req = injectionBinder.GetInstance<ITTRestService>();
			req.SetRequest(new Uri(ep), TThttpMethod.Put, OnRequestComplete, OnError);
			req.SetHeader("Authorization", "Bearer " + token.membershipToken);
			req.SetHeader("Content-Type", "application/json");
			req.SetHeader("Device-ID", DeviceInfo.GetUniqueID());			
			req.SetHeader("Language", TTLocale.Language);
			req.SetHeader("Country", TTLocale.Country);
			req.RawData = encodedData;

			// Send Request
			req.Send();

			// Matchmaking ends as soon as the request is sent, without waiting for the response,
			// so it ends even if the submission later fails.
			fentazaSDKconfig.EndMatchmaking ();
		}
		
		private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
		{
			if	(statusCode == HttpStatusCode.Created)
			{
				// Success result
				if	(Debug.isDebugBuild)
				{
					Debug.Log("[Match] Match Score Submitted");
				}

				JsonData responseData = JsonMapper.ToObject(responseText);

				// The existing model is updated in place, so holders of the same instance see the
				// result. A missing winner, score or params falls back to empty or -1, while
				// status must be present.
				submittedMatch.Winner = (responseData.Keys.Contains("winner"))?(string) responseData["winner"]:string.Empty;
				submittedMatch.Status = (string) responseData["status"];
				submittedMatch.AttackerScore = (responseData.Keys.Contains("attackerScore"))?(int) responseData["attackerScore"]:-1;
				submittedMatch.DefenderScore = (responseData.Keys.Contains("defenderScore"))?(int) responseData["defenderScore"]:-1;
				submittedMatch.ExtraParams = (responseData.Keys.Contains("params"))?(string) responseData["params"]:string.Empty;

				// Invoke callback
				if	(callback != null)
				{
					callback(submittedMatch);
				}

			}
			else
			{
				// Fail result
				string errMsg = statusCode + "-" + responseText;
				
				if	(Debug.isDebugBuild)
				{
					Debug.LogWarning("[Match] Cannot Submit Match Score! : " + errMsg);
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

			if	(callback != null)
			{
				callback(null);
			}
		}
	}
}
