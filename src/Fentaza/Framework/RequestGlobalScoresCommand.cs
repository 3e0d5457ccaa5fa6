/*
 * Fetches a leaderboard's global top scores over REST, parses them into score models, stores them
 * in the repository and dispatches them. Execute retains the command across the asynchronous call.
 * Each callback path ends in Release: success, bad status, parse failure and transport error.
 * Every failure path goes through the overridden Fail, which raises both the score and leaderboard
 * failure signals.
 */
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;
using LitJson;
using System.Net;

namespace Fentaza.Framework{
	public class RequestGlobalScoresCommand : Command{

		#region Inject
		[Inject]
		public IAuthenticationToken token{ get; set; }

		[Inject]
		public ITTLeaderboardRepositoryModel leaderboardRepo{ get; set; }

		[Inject]
		public GetScoreSuccessSignal scoreSuccessSignal{ get; set; }

		[Inject]
		public GetScoreFailSignal scoreFailSignal{ get; set; }

		[Inject]
		public GetLeaderboardFailSignal leaderboardFailSignal{ get; set; }

		[Inject]
		public LeaderboardRequestModel requestModel{ get; set; }
		#endregion

		private const int limit = 15;

		public override void Execute(){
			// Keeps the command alive until the REST callback; each callback path below calls
			// Release to end it.
			Retain();

			if(Debug.isDebugBuild){
				Debug.Log("[Leaderboard] Requesting Global Scores");
			}

			// The path is the leaderboard id plus a query of the lower-cased time frame and the
			// limit; for example, AllTime with limit 15 gives timeFrame=alltime&limit=15.
			string REST = "https://api4.game-services.example/api/player/leaderboards/"
				+ requestModel.LeaderboardId
				+ string.Format("/scores/global?timeFrame={0}&limit={1}", requestModel.TimeFrame.ToString().ToLower(), limit);

			var rest = injectionBinder.GetInstance<ITTRestService>();
			rest.SetRequest(new Uri(REST), TThttpMethod.Get
				, OnRequestComplete, OnError);
			rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
			rest.SetHeader("Language", TTLocale.Language);
			rest.SetHeader("Country", TTLocale.Country);
			rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());

			rest.Send();
		}

		void OnRequestComplete(HttpStatusCode statusCode, string responseText){
			// A 304 Not Modified is treated like 200 OK, and the response text is parsed the same
			// way.
			if( statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NotModified ){
				if(Debug.isDebugBuild){
					Debug.Log("[Leaderboard] Request Complete");
				}

				List<TTScoreModel> scores = new List<TTScoreModel>();
				// The response is expected to be a JSON array of score objects. A missing key, bad
				// JSON or a non-array value each end in Fail. The try also covers storing the
				// scores and the success dispatch.
				try{
					JsonData jsonResponse = JsonMapper.ToObject(responseText);
					for(int i=0; i < jsonResponse.Count; i++){
						TTScoreModel score = new TTScoreModel(jsonResponse[i]);
						scores.Add(score);
					}

					leaderboardRepo.AddScores(scores);

					scoreSuccessSignal.Dispatch(scores);
				}catch(System.Collections.Generic.KeyNotFoundException){
					Fail();
				}catch(JsonException){
					Fail();
				}catch(InvalidOperationException){
					Fail();
				}


			}else{

				string errorMessage = statusCode + "-" + responseText;

				if(Debug.isDebugBuild){
					Debug.LogWarning("[Leaderboard] Cannot get scores! : " + errorMessage);
				}

				Fail();
			}
			// Reached after both success and Fail, so the retained command is released exactly
			// once per response.
			Release();
		}

		void OnError(string errorMessage){
			Fail();
			Release();
		}

		/// <summary>
		/// Marks the command failed, then notifies listeners of both the score and leaderboard
		/// failures.
		/// </summary>
		public override void Fail(){
			base.Fail();
			scoreFailSignal.Dispatch();
			leaderboardFailSignal.Dispatch();
		}
	}
}
