/*
 * Fetches one leaderboard's details by id over REST, builds a TTLeaderboardModel from the JSON
 * object and makes it the repository's current leaderboard before dispatching it. Setting it also
 * clears the repository's stored scores and matches, so this request has to come before score
 * requests for the same board. Retain in Execute is matched by Release in each callback path.
 * Failures raise the info, score and leaderboard failure signals together, so waiting score views
 * are also released.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Net;
using strange.extensions.command.impl;
using UnityEngine;
using strange.framework.impl;
namespace Fentaza.Framework{
	public class RequestLeaderboardInfoCommand : Command{

		#region Inject
		[Inject]
		public ITTLeaderboardRepositoryModel leaderboardRepo{ get; set; }

		[Inject]
		public IAuthenticationToken token{ get; set; }

		[Inject]
		public LeaderboardInfoRequestSuccessSignal infoRequestSuccess{ get; set; }

		[Inject]
		public LeaderboardInfoRequestFailSignal infoRequestFail{ get; set; }

		[Inject]
		public GetScoreFailSignal scoreFailSignal{ get; set; }

		[Inject]
		public GetLeaderboardFailSignal leaderboardFailSignal{ get; set; }

		[Inject]
		public LeaderboardRequestModel requestModel{ get; set; }
		#endregion

		public override void Execute(){
			Retain();

			if(Debug.isDebugBuild){
				Debug.Log("[Leadeboard] Requesting Leadeboard Info");
			}

			// Unlike the score requests, the path is only the leaderboard id, with no time frame
			// or limit query.
			string REST = "https://api4.game-services.example/api/player/leaderboards/" + requestModel.LeaderboardId;
			Debug.Log("Rest : " + REST);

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
			// A 304 Not Modified counts as success and its body is still parsed.
			if( statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NotModified ){
				if(Debug.isDebugBuild){
					Debug.Log("[Leaderboard] Request Complete");
				}

				// Only a missing key or bad JSON is caught here, for example a response with no
				// _id; other exception types propagate out of the callback.
				try{
					JsonData jsonResponse = JsonMapper.ToObject(responseText);
					TTLeaderboardModel leaderboardModel = new TTLeaderboardModel(jsonResponse);

					// Replaces the current leaderboard and empties the repository's scores and
					// matches.
					leaderboardRepo.SetLeaderboardInformation(leaderboardModel);

					infoRequestSuccess.Dispatch(leaderboardModel);
				}catch(KeyNotFoundException){
					Fail();
				}catch(JsonException){
					Fail();
				}


			}else{

				string errorMessage = statusCode + "-" + responseText;

				if(Debug.isDebugBuild){
					Debug.LogWarning("[Leaderboard] Cannot get leaderboard! : " + errorMessage);
				}

				Fail();
			}

			// Runs after both the success and failure branches, ending the retention started in
			// Execute.
			Release();
		}

		void OnError(string errorMessage){
			Fail();
			Release();
		}

		/// <summary>
		/// Raises three failure signals so the info, score and leaderboard listeners are all
		/// notified.
		/// </summary>
		public override void Fail(){
			base.Fail ();
			infoRequestFail.Dispatch();
			scoreFailSignal.Dispatch();
			leaderboardFailSignal.Dispatch();
		}
	}
}
