/*
 * Fetches a leaderboard's scores limited to the player's Facebook friends by POSTing their ids as
 * JSON. The body comes from the shared friends list, so the friends request must have filled it
 * first. The response handling matches the global request: parse a JSON array of scores, store
 * them in the repository, dispatch them. Any failure raises both the score and leaderboard failure
 * signals. Execute retains the command and each callback path releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using UnityEngine;
using LitJson;
using System.Net;
using System.Text;
namespace Fentaza.Framework{
	public class RequestSocialScoresCommand : Command{
		
		#region Inject
		[Inject]
		public IAuthenticationToken token{ get; set; }

		[Inject]
		public ITTPlayerFriends friends{ get; set; }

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
			Retain();

			if(Debug.isDebugBuild){
				Debug.Log("[Leaderboard] Requesting Social Scores");
			}

			// The body is a single key holding the id array; friends with ids a and b give
			// {"friendsList":["a","b"]}.
			Dictionary<string, object> requestData = new Dictionary<string, object>();

			// Each friend's ObjectID is taken in list order. An empty list still sends an empty
			// array.
			string[] paramFriends = friends.PlayerFriends.Select(x => x.ObjectID).ToArray();
			Debug.Log("Friend Count : " + paramFriends.Length);
			for(int i = 0; i < paramFriends.Length; i++){
				Debug.Log(paramFriends[i]);
			}
			requestData.Add("friendsList", paramFriends);
			byte[] jsonData = Encoding.UTF8.GetBytes(JsonMapper.ToJson(requestData));

			// The path carries the lower-cased time frame and a limit of 15, for example
			// timeFrame=weekly&limit=15 for a Weekly frame.
			string REST = "https://api4.game-services.example/api/player/leaderboards/" 
				+ requestModel.LeaderboardId 
				+ string.Format("/scores/facebook?timeFrame={0}&limit={1}", requestModel.TimeFrame.ToString().ToLower(), limit);
			var rest = injectionBinder.GetInstance<ITTRestService>();
			rest.SetRequest(new Uri(REST), TThttpMethod.Post
				, OnRequestComplete, OnError);
			rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
			// The body is raw UTF-8 JSON, so the content type is declared explicitly.
			rest.SetHeader("Content-Type", "application/json");
			rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
			rest.SetHeader("Language", TTLocale.Language);
			rest.SetHeader("Country", TTLocale.Country);

			rest.RawData = jsonData;
			rest.Send();
		}

		void OnRequestComplete(HttpStatusCode statusCode, string responseText){
			// 200 and 304 are both handled as success and the body is parsed as a score array.
			if( statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NotModified ){
				if(Debug.isDebugBuild){
					Debug.Log("[Leaderboard] Request Complete");
				}

				List<TTScoreModel> scores = new List<TTScoreModel>();
				// A missing key, bad JSON or a non-array response each lead to Fail. Storing and
				// dispatching sit inside the same try.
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
			// Ends the retention from Execute after either branch.
			Release();
		}

		void OnError(string errorMessage){
			Fail();
			Release();
		}

		/// <summary>
		/// Notifies both the score and the leaderboard failure listeners.
		/// </summary>
		public override void Fail(){
			base.Fail();
			scoreFailSignal.Dispatch();
			leaderboardFailSignal.Dispatch();
		}
	}
}
