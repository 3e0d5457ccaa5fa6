/*
 * Fetches the player's matches with a GET, optionally filtered by leaderboard, and turns each JSON
 * element into a TTMatchModel. It stores the list in the leaderboard repository and then
 * broadcasts it. Execute retains the command, and OnRequestComplete or OnError releases it. Every
 * failure, whether a bad status, a transport error or a missing key in a match, dispatches both
 * the match-request failure signal and the leaderboard failure signal.
 */
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using System.Security.Cryptography;
using LitJson;


namespace Fentaza.Framework 
{
	public class RequestMatchNotificationCommand: strange.extensions.command.impl.Command
	{
		[Inject]
		public IAuthenticationToken token { get; set; }

		[Inject]
		public ITTLeaderboardRepositoryModel leaderboardRepo { get; set; }
		
		[Inject]
		public RequestMatchNotifSuccessSignal matchRequestSuccess { get; set; }
		
		[Inject]
		public RequestMatchNotifFailSignal matchRequsetFail { get; set; }
		
		[Inject]
		public GetLeaderboardFailSignal leaderboardFailSignal { get; set; }
		
		[Inject]
		public LeaderboardRequestModel requestModel { get; set; }

        public RequestMatchNotificationCommand()
		{}

        public override void Execute()
        {
        
			Retain();

			if	(Debug.isDebugBuild)
			{
				Debug.Log("[Match] Requesting Match Notification");
			}
			// Construct network call
			string ep;
			// Only an exact empty string selects the unfiltered endpoint; any other id is appended
			// as the leaderboardid query value.
			if (requestModel.LeaderboardId != string.Empty) {
				ep = "https://api.matchservice.example/api/player/matches/?leaderboardid=" + requestModel.LeaderboardId;
			} else {
				ep = "https://api.matchservice.example/api/player/matches";
			}

			ITTRestService req = injectionBinder.GetInstance<ITTRestService>();
			req.SetRequest(new Uri(ep), TThttpMethod.Get, OnRequestComplete, OnError);
			req.SetHeader("Authorization", "Bearer " + token.membershipToken);
			req.SetHeader("Device-ID", DeviceInfo.GetUniqueID());			
			req.SetHeader("Language", TTLocale.Language);
			req.SetHeader("Country", TTLocale.Country);
			
			// Send Request
			req.Send();
        }
		
		private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
		{
			// 304 Not Modified is treated like 200, so the body is still parsed as the match
			// array.
			if	(statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NotModified)
			{
				// Success result
				if	(Debug.isDebugBuild)
				{
					Debug.Log("[Match] Request Complete");
				}

				// Retrieve the matches
				JsonData responseData = JsonMapper.ToObject(responseText);
				List<TTMatchModel> retrievedModel = new List<TTMatchModel>();
				
				try
				{
					// The response is read as a JSON array, and each element must carry the keys
					// that TTMatchModel's JSON constructor requires.
					for (int i = 0; i < responseData.Count; i++){
						var matchModel = new TTMatchModel(responseData[i]);
						retrievedModel.Add(matchModel);
					}

					// The repository is updated before the success signal fires, so listeners that
					// read it see the stored matches.
					leaderboardRepo.AddMatches(retrievedModel);
					matchRequestSuccess.Dispatch(retrievedModel);
				}
				catch (KeyNotFoundException)
				{
					Fail ();
				}
			}
			else
			{
				// Fail result
				string errMsg = statusCode + "-" + responseText;

				if	(Debug.isDebugBuild)
				{
					Debug.LogWarning("[Match] Cannot get Matches! : " + errMsg);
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

			matchRequsetFail.Dispatch ();
			leaderboardFailSignal.Dispatch ();
		}
	}
}
