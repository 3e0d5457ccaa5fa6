/*
 * Two StrangeIoC commands fetch reward data from the rewards API: one gets the rewards for the
 * injected category, the other gets the player's reward transactions. Each command retains itself,
 * sends a GET request through an ITTRestService resolved from the injection binder, and waits for
 * the completion or error handler. On 200 or 304, the body is parsed with LitJson, the shared
 * repository rebuilds its list from it, and the injected callback receives that list. Every
 * failure path goes through Fail, which calls the callback with null, and then Release.
 */
using UnityEngine;
using System;
using System.Net;
using System.Collections.Generic;
using strange.extensions.command.impl;
using Core.Utilities;
using LitJson;

namespace Fentaza.Framework
{
    public class RequestRewardListCommand : Command
    {
		#region Vars
		private static Action _callback;
		#endregion
        #region Inject Var
        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }

        [Inject]
        public ShowAlertSignal showAlert { get; set; }

		[Inject]
		public TTRewardCategory rewardCategory{get;set;}

		[Inject]
		public Action<List<TTRewardItemModel>> callback{get;set;}
        #endregion
        #region Constructor and Overrides 
        public RequestRewardListCommand()
        {
        }

        public override void Execute()
        {
            // Retain keeps the command alive after Execute returns, because the result arrives
            // later through OnRequestComplete or OnError, and both of them end with Release.
            Retain();
            if (Debug.isDebugBuild)
            {
                Debug.Log("[Reward] Requesting Reward List");
            }
            // The App scheme sends the game's app ID and secret joined by a colon, so this list is
            // requested with app credentials and no player token.
            string appAuthentication = string.Format("App {0}:{1}", FentazaPlatformSettings.GAME_APP_ID, FentazaPlatformSettings.GAME_APP_SECRET);
			string category = rewardCategory.ToCategoryString();
			Debug.Log(category);
			// The query carries the app ID and the string from ToCategoryString, appended without
			// escaping.
			string url = "https://rewards-api.example/api/player/rewards?appId=" + FentazaPlatformSettings.GAME_APP_ID + "&category=" + category;

            ITTRestService rest = injectionBinder.GetInstance<ITTRestService>();
            rest.SetRequest(new Uri(url), TThttpMethod.Get, OnRequestComplete, OnError);

            rest.SetHeader("Language", TTLocale.Language);
            rest.SetHeader("Country", TTLocale.Country);
            rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());

            rest.SetHeader("Authorization", appAuthentication);

            rest.Send();
        }
       

        #endregion
        #region Public Method
        #endregion
        #region Private Method
        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
			// A 304 Not Modified counts as success, and its body goes through the same parsing as
			// a 200.
			if(statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NotModified){
				if (Debug.isDebugBuild)
				{
					Debug.Log("[Reward] Request Complete");
				}
				try{
					// Only a missing key, a body that is not JSON or an empty one is caught; a bad
					// cast or enum parse in a model constructor escapes this handler.
					JsonData jData = JsonMapper.ToObject(responseText);
					// The repository replaces its list, and the callback receives the repository's
					// own list object, not a copy.
					rewardRepo.CreateRewardList(jData);
					if (callback != null) {
						callback(rewardRepo.RewardList);
					}
				}
				catch(KeyNotFoundException ex){
					Fail();
				}
				catch(JsonException ex){
					Fail();
				}
				catch(InvalidOperationException ex){
					Fail();
				}
				
			}
			else{
				// HttpStatusCode prints as its enum name, so a 404 with body "x" yields
				// "NotFound-x"; it is logged only in debug builds.
				string message = statusCode + "-" + responseText;

				if (Debug.isDebugBuild)
				{
					Debug.LogError("[Reward] Fail Get Reward List : " + message);
				}
				// The alert shows the raw response body, and its dismiss action does nothing, so
				// Fail runs without waiting for the player.
				showAlert.Dispatch(responseText, () => {                   
					return;
				});
				Fail();
			}
			Release();
        }
        /// <summary>
        /// Transport errors show no alert; the message is dropped and the caller learns of the
        /// failure only through the null callback from Fail.
        /// </summary>
        private void OnError(string errorMessage)
        {
            Fail();
            Release();
        }

		/// <summary>
		/// Parse, HTTP and transport failures all reach the caller as a null list, so callers must
		/// check for null before using the result.
		/// </summary>
		public override void Fail ()
		{
			base.Fail ();
			if (callback != null) {
				callback(null);
			}
		}
        #endregion      
    }


	public class RequestRewardTransactionListCommand : Command
	{
		#region Vars
		private static Action transactionCallback;
		#endregion
		#region Inject Var
		[Inject]
		public IAuthenticationToken token { get; set; }

		[Inject]
		public ShowAlertSignal showAlert { get; set; }

		[Inject]
		public ITTRewardRepositoryModel rewardRepo { get; set; }

		[Inject]
		public Action<List<TTRewardTransactionModel>> callback{get;set;}
		#endregion
		#region Constructor and Overrides 
		public RequestRewardTransactionListCommand()
		{
		}

		public override void Execute()
		{
			Retain();
			if (Debug.isDebugBuild)
			{
				Debug.Log("[Reward] Requesting Reward Transaction List");
			}

			string url = "https://rewards-api.example/api/player/rewardsTransactions";

			ITTRestService rest = injectionBinder.GetInstance<ITTRestService>();
			rest.SetRequest(new Uri(url), TThttpMethod.Get, OnRequestComplete, OnError);

			// Transactions authenticate with the injected membership token as a Bearer header, and
			// the request sends no app ID.
			rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
			rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
			rest.SetHeader("Language", TTLocale.Language);
			rest.SetHeader("Country", TTLocale.Country);

			rest.Send();
		}


		#endregion
		#region Public Method
		#endregion
		#region Private Method
		private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
		{
			
			if(statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NotModified){
				if (Debug.isDebugBuild)
				{
					Debug.Log("[Reward] Request Complete");
				}
				try{
					JsonData jData = JsonMapper.ToObject(responseText);
					rewardRepo.CreateRewardTransactionList(jData);
					if (callback != null) {
						callback(rewardRepo.RewardTransactionList);
					}

					}
				catch(KeyNotFoundException ex){
					Fail();
				}
				catch(JsonException ex){
					Fail();
				}
				catch(InvalidOperationException ex){
					Fail();
				}

			}else{
				string message = statusCode + "-" + responseText;

				if (Debug.isDebugBuild)
				{
					Debug.LogError("[Reward] Fail Get Reward Transcation List : " + message);
				}
				showAlert.Dispatch(responseText, () => {                   
					return;
				});
				Fail();
			}
			Release();
		}
		private void OnError(string errorMessage)
		{
			Fail();
			Release();
		}

		public override void Fail ()
		{
			base.Fail ();
			if (callback != null) {
				callback(null);
			}
		}
		#endregion      
	}
}
