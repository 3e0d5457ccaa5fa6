/*
 * Posts the player's score for one leaderboard and reports the outcome through an injected boolean
 * callback. The body holds the player's ObjectID and the score value. Only a 200 response calls
 * back true. Any other status or a transport error goes through Fail, which calls back false.
 * Execute retains the command until the response, and each callback path releases it.
 */
using strange.extensions.command.impl;
using System.Collections.Generic;
using LitJson;
using System;
using System.Net;
using System.Text;
using UnityEngine;
namespace Fentaza.Framework{
	public class SubmitScoreCommand : Command{

		#region Inject
		[Inject]
		public IAuthenticationToken token{ get; set; }

		[Inject]
		public ITTPlayerProfile playerProfile{ get; set; }

		/// <summary>
		/// The leaderboard id, score and callback are all injected values bound for this command's
		/// run.
		/// </summary>
		[Inject]
		public string leaderboardId{ get; set; }

		[Inject]
		public int score{ get; set; }

		[Inject]
		public Action<bool> callback{ get; set; }
		#endregion

		public override void Execute(){
			Retain();

			if(Debug.isDebugBuild){
				Debug.Log("[Leadeboard] Submitting Score");
			}

			// Serialised as {"player":<ObjectID>,"value":<score>}; a score of 1200 gives
			// "value":1200.
			Dictionary<string, object> requestData = new Dictionary<string, object>();

			requestData.Add("player", playerProfile.ObjectID);
			requestData.Add("value", score);

			byte[] jsonData = Encoding.UTF8.GetBytes(JsonMapper.ToJson(requestData));

			string REST = "https://api4.game-services.example/api/player/leaderboards/" + leaderboardId + "/scores";
			var rest = injectionBinder.GetInstance<ITTRestService>();
			rest.SetRequest(new Uri(REST), TThttpMethod.Post
				, OnRequestComplete, OnError);
			rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
			rest.SetHeader("Content-Type", "application/json");
			rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
			rest.SetHeader("Language", TTLocale.Language);
			rest.SetHeader("Country", TTLocale.Country);

			rest.RawData = jsonData;
			rest.Send();
		}

		void OnRequestComplete(HttpStatusCode statusCode, string responseText){
			// Unlike the fetch commands, a 304 here counts as failure; only 200 reports success.
			if( statusCode == HttpStatusCode.OK ){
				if(Debug.isDebugBuild){
					Debug.Log("[Leaderboard] Submit Complete");
				}

				if(callback != null){
					callback(true);
				}
			}else{

				string errorMessage = statusCode + "-" + responseText;

				if(Debug.isDebugBuild){
					Debug.LogWarning("[Leaderboard] Cannot Submit Scores! : " + errorMessage);
				}

				Fail();
			}

			// Runs after both outcomes so the retained command is released once.
			Release();
		}

		void OnError(string errorMessage){
			Fail();
			Release();
		}

		/// <summary>
		/// Marks the command failed and tells the caller the submission did not succeed.
		/// </summary>
		public override void Fail(){
			base.Fail();
			if(callback != null){
				callback(false);
			}
		}
	}
}
