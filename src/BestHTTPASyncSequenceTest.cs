/*
 * Runs a two-step login chain when the on-screen Test button is pressed. A POST with Basic
 * credentials yields a player token. That token then goes in an Authorization header to a second
 * POST, which yields a membership token. Each step is a coroutine that reports its token through a
 * callback, and Login runs the steps in order, skipping the second when the first returns nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Fentaza.Framework;
using BestHTTP.Authentication;
using BestHTTP;
using LitJson;

public class BestHTTPASyncSequenceTest : MonoBehaviour {
	const string FBaccessToken = "";
	public string username = "tester@mail.example";
	public string password = "YOUR_PASSWORD";
	void OnGUI()
	{
		if (GUILayout.Button("Test",TTUIUtility.buttonLayoutOption))
		{			
			Debug.Log("Clicked");
			StartCoroutine(Login());
		}
	}

	IEnumerator Login()
	{
		// The lambdas write into these locals, which are read only after each nested coroutine has
		// been awaited; an empty string marks a failed step.
		string playerToken = string.Empty;
		string membershipToken = string.Empty;
		yield return StartCoroutine (RequestPlayerToken (token => {playerToken = token;}));
		Debug.Log("HOHOHOHO Dapet Lho!!");
		Debug.Log(string.Format( "Player Token : {0}",string.IsNullOrEmpty(playerToken) ? "<none>" : "<received>"));
		if(!string.IsNullOrEmpty(playerToken))
		{
			yield return StartCoroutine(RequestMembershipToken(playerToken,token => {membershipToken = token;}));
		}
		if(!string.IsNullOrEmpty(membershipToken))
		{
			Debug.Log("Membership Token : <received>");
		}
		else
		{
			Debug.LogWarning("Cannot Get Membership Token");
		}

	}

	IEnumerator RequestPlayerToken(System.Action<string> callback)
	{
		Debug.Log("Request Player Token");
		string URIstring = "https://api.game-backend.example/api/player/auth/login";
		// The completion callback reports an empty string when no response arrived or the JSON has
		// no player_token key, so callers test for empty rather than null.
		HTTPRequest request = new HTTPRequest(new System.Uri(URIstring), HTTPMethods.Post, (origin, response) =>{
			Debug.Log("Request Complete");
			if (response == null)
			{
				callback.Invoke(string.Empty);
				return;
			}
			JsonData jsonData = JsonMapper.ToObject(response.DataAsText);
			string playerToken = jsonData.Keys.Contains("player_token") ? (string)jsonData["player_token"] : string.Empty;
			callback.Invoke(playerToken);
		});
		request.Credentials = new Credentials(AuthenticationTypes.Basic, username, password);
		request.Send();
		// Yielding the request keeps this coroutine alive until the request finishes.
		yield return StartCoroutine (request);
	}

	IEnumerator RequestMembershipToken(string playerToken,System.Action<string> callback)
	{
		string URIstring = "https://api.game-backend.example/api/player/auth/login/fb";
		HTTPRequest request = new HTTPRequest(new System.Uri(URIstring), HTTPMethods.Post, (origin, response) =>{
			Debug.Log("Request Complete");
			if (response == null)
			{
				callback.Invoke(string.Empty);
				return;
			}
			JsonData jsonData = JsonMapper.ToObject(response.DataAsText);
			string membershipToken = jsonData.Keys.Contains("membership_token") ? (string)jsonData["membership_token"] : string.Empty;
			callback.Invoke(membershipToken);
		});
		// The player token is followed by a colon: token abc gives the value Membership abc:.
		request.SetHeader("Authorization", "Membership "+playerToken+":");
		request.Send();
		yield return StartCoroutine (request);
	}
}
