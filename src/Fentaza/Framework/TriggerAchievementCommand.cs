/*
 * Requests redemption of the injected achievement with a bearer membership token plus language,
 * country and device headers, and keeps the command retained until a reply or error arrives. A
 * 200, 201 or 304 reply is parsed as JSON into TTAchievementTransactionModel and passed to the
 * injected callback. Any other status, a parse failure or a transport error calls the overridden
 * Fail, which passes null to the callback.
 */
using System;
using strange.extensions.command.impl;
using System.Net;
using UnityEngine;
using LitJson;

namespace Fentaza.Framework
{
	public class TriggerAchievementCommand : Command
	{
		public TriggerAchievementCommand ()
		{

		}

		[Inject]
		public IAuthenticationToken token {get; set; }

		[Inject]
		public string achievementId{get;set;}

		[Inject]
		public Action<TTAchievementTransactionModel> callback {get;set;}

		public override void Execute ()
		{
			// Keeps the command alive until the response arrives. It is released at the end of
			// OnRequestComplete, or in OnError.
			this.Retain ();

			if (Debug.isDebugBuild)
				Debug.Log ("[Achievement] Requesting Achievementt" );

			string requestEndpoint = "https://api4.example/api/player/achievements/" + achievementId + "/request";

			ITTRestService restService = injectionBinder.GetInstance<ITTRestService>();
			// SetRequest must come before the SetHeader calls, because the headers are set on the
			// request it creates.
			restService.SetRequest(new Uri(requestEndpoint),TThttpMethod.Post,OnRequestComplete,OnError);
			restService.SetHeader("Authorization", "Bearer " + token.membershipToken);
			restService.SetHeader("Language",TTLocale.Language);
			restService.SetHeader("Country",TTLocale.Country);
			restService.SetHeader ("Device-ID", DeviceInfo.GetUniqueID());
			restService.Send();
		}
		private void OnRequestComplete (HttpStatusCode statusCode, string responseText)
		{
			if (statusCode == HttpStatusCode.Created || statusCode == HttpStatusCode.NotModified || statusCode == HttpStatusCode.OK){

				
				// success or sucess but no change
				if (Debug.isDebugBuild)
					Debug.Log("[Achievement] Request Complete");

				// A missing key or malformed JSON fails the command, so the callback receives null
				// instead of a model.
				try {
					JsonData jsonData = JsonMapper.ToObject(responseText);
					TTAchievementTransactionModel transactionModel = new TTAchievementTransactionModel(jsonData);
					if (callback != null)
						callback(transactionModel);
				} catch (System.Collections.Generic.KeyNotFoundException) {
					Fail();
				} catch (JsonException) {
					Fail();
				}
			}else{
				
				// failed to redeem
				string msg = statusCode + "-" + responseText;
				// The status and body are only logged in debug builds.
				if (Debug.isDebugBuild)
					Debug.LogWarning ("[Achievement] Cannot get Achievement! " + msg);
				Fail();

			}

			this.Release ();
		}
		private void OnError (string errorMessage)
		{
			Fail();
			this.Release ();
		}
		/// <summary>
		/// Running base.Fail before the callback stops the Strange sequence and still gives the
		/// caller a null result on every failure path.
		/// </summary>
		public override void Fail ()
		{
			base.Fail ();
			if (callback != null)
				callback (null);
		}
	}
}
