using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Example;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The SDK's tests: the demo scene with the Fentaza context root, a seeded backend and the Facebook stand-in's player.</summary>
	public abstract class SdkTest : SceneTest
	{
		protected const string Email = "ann@mail.example", Password = "secret1";

		/// <summary>A connection that always fails (no network): the HTTP replacement calls back with a null response.</summary>
		protected class NoNetwork : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				throw new HttpRequestException("connection refused");
			}
		}

		/// <summary>A network that answers every request with its own page (a Wi-Fi sign-in portal): 200, not JSON.</summary>
		protected class Portal : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				return Task.FromResult(new HttpResponseMessage(System.Net.HttpStatusCode.OK) { Content = new StringContent("<html>Sign in to the Wi-Fi</html>") });
			}
		}

		/// <summary>The backend, but the body of each answer whose path matches is rewritten (as an operator's data may differ).</summary>
		protected class Rewritten : HttpMessageHandler
		{
			readonly Func<string, bool> path;
			readonly Func<string, string> rewrite;

			public Rewritten(Func<string, bool> path, Func<string, string> rewrite) { this.path = path; this.rewrite = rewrite; }

			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				HttpResponseMessage response = new HttpMessageInvoker(Scenes.Server, false).SendAsync(request, cancellationToken).Result;
				if (path(request.RequestUri.AbsolutePath)) response.Content = new StringContent(rewrite(response.Content.ReadAsStringAsync().Result));
				return Task.FromResult(response);
			}
		}

		/// <summary>Registers Ann, linked to the Facebook stand-in's player unless told otherwise; returns her player id.</summary>
		protected string Register(bool link = true)
		{
			string id = Scenes.Server.RegisterPlayer(Email, Password, "Ann", 50);
			if (link) Scenes.Server.LinkFacebook(Email, FB.TestUserId);
			return id;
		}

		/// <summary>Ann comes back with the membership token an earlier Facebook login saved: the demo starts logged in.</summary>
		protected void StartLoggedIn()
		{
			Register();
			PlayerPrefs.SetString("membershipToken", Membership(FB.TestAccessToken));
			Start("demo");
			Assert.True(FentazaSDK.IsLogin);
		}

		/// <summary>Ann logs in as a player does: the login view, Facebook, then OK on the success modal; returns the login callback's answer.</summary>
		protected bool LoginWithFacebook()
		{
			bool? answer = null;
			FentazaSDK.Authentication.ShowLoginView(ok => answer = ok);
			Host.Step();
			Press("loginFacebookButton");
			Assert.True(Until(() => IsShown("TT Login Success(Clone)")), Output.ToString());
			Press("okButton");
			Assert.True(Until(() => answer != null));
			return answer.Value;
		}

		/// <summary>A membership token for the player linked to that Facebook access token, asked of the backend as another device would.</summary>
		protected static string Membership(string fbAccessToken)
		{
			return Call(HttpMethod.Get, "/api/player/auth/obtainMembership/fb", "Membership x:" + fbAccessToken).GetProperty("membership_token").GetString();
		}

		/// <summary>A request to the backend stand-in from outside the SDK (another device, or a check of what it stored).</summary>
		protected static JsonElement Call(HttpMethod method, string path, string authorization, string json = null)
		{
			using (HttpClient client = new HttpClient(Scenes.Server, false))
			{
				HttpRequestMessage request = new HttpRequestMessage(method, "https://api.example" + path);
				request.Headers.TryAddWithoutValidation("Authorization", authorization);
				if (json != null) request.Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
				HttpResponseMessage response = client.Send(request);
				string body = response.Content.ReadAsStringAsync().Result;
				Assert.True(response.IsSuccessStatusCode, method + " " + path + ": " + response.StatusCode + " " + body);
				return JsonDocument.Parse(body).RootElement.Clone();
			}
		}

		/// <summary>The text of the shown Text object with that name (the newest), or null.</summary>
		protected static string Shown(string name)
		{
			Text[] all = UnityEngine.Object.FindObjectsOfType<Text>();
			for (int i = all.Length - 1; i >= 0; i--)
				if (all[i].name == name && all[i].isActiveAndEnabled) return all[i].text;
			return null;
		}

		protected static bool IsShown(string name)
		{
			GameObject go = GameObject.Find(name);
			return go != null && go.activeInHierarchy;
		}

		/// <summary>Taps the button beside the shown Text with that name and text (a list row or card); fails the test when none.</summary>
		protected void PressBeside(string textName, string text, string button = "button")
		{
			Text[] all = UnityEngine.Object.FindObjectsOfType<Text>();
			for (int i = all.Length - 1; i >= 0; i--)
				if (all[i].name == textName && all[i].text == text && all[i].isActiveAndEnabled)
				{
					Button b = all[i].transform.parent.Find(button).GetComponent<Button>();
					Assert.True(b.interactable && b.isActiveAndEnabled, button + " beside " + text + " cannot be pressed");
					b.onClick.Invoke();
					Host.Step();
					return;
				}
			Assert.Fail("no " + textName + " '" + text + "' shown\n" + Output);
		}

		protected void Type(string field, string text)
		{
			Assert.True(Host.Type(field, text), "no field: " + field + "\n" + Output);
		}
	}

	public class SdkLoginTests : SdkTest
	{
		// F1: the start initialises the services and logs a saved membership token in again.
		[Fact]
		public void StartInitialisesAndLogsSavedTokenIn()
		{
			StartLoggedIn();
			Assert.True(FentazaSDK.isInitComplete);
		}

		// A saved token the backend does not know is refused: the start completes, logged out.
		[Fact]
		public void UnknownSavedTokenIsRefused()
		{
			Register();
			PlayerPrefs.SetString("membershipToken", "forged-token");
			Start("demo");
			Assert.True(FentazaSDK.isInitComplete);
			Assert.False(FentazaSDK.IsLogin);
		}

		// F2: a player linked to the Facebook account logs in through the social login modal.
		[Fact]
		public void SocialLoginOfLinkedPlayer()
		{
			Register();
			Start("demo");
			Assert.False(FentazaSDK.IsLogin);
			Assert.True(LoginWithFacebook() && FentazaSDK.IsLogin);
			Assert.Equal("Ann", Call(HttpMethod.Get, "/api/player/profile", "Bearer " + PlayerPrefs.GetString("membershipToken")).GetProperty("name").GetString());
		}

		// F6: unlink reports true, then false (nothing linked any more); logout clears the token.
		[Fact]
		public void UnlinkThenLogout()
		{
			StartLoggedIn();
			bool? unlinked = null;
			FentazaSDK.Authentication.UnlinkFacebook(ok => unlinked = ok);
			Assert.True(Until(() => unlinked != null) && unlinked.Value);
			unlinked = null;
			FentazaSDK.Authentication.UnlinkFacebook(ok => unlinked = ok);
			Assert.True(Until(() => unlinked != null));
			Assert.False(unlinked.Value);
			Press("SocialFeature");
			Press("Logout");
			Assert.False(FentazaSDK.IsLogin);
			Assert.False(PlayerPrefs.HasKey("membershipToken"));
		}

		/// <summary>The demo's login view, then Facebook: Ann's Facebook account is linked to no player, so she is asked for her email.</summary>
		void ToInsertEmail()
		{
			Start("demo");
			FentazaSDK.Authentication.ShowLoginView();
			Host.Step();
			Press("loginFacebookButton");
			Assert.True(Until(() => IsShown("TT Insert Email(Clone)")), Output.ToString());
		}

		void AcceptAlert(string message)
		{
			Assert.True(Until(() => IsShown("TT Alert(Clone)")), Output.ToString());
			Assert.Equal(message, Shown("messageText"));
			Press("OKbutton");
		}

		void LoggedInAfterSuccessModal()
		{
			Assert.True(Until(() => IsShown("TT Login Success(Clone)")), Output.ToString());
			Press("okButton");
			Assert.True(FentazaSDK.IsLogin);
		}

		// F3: a registered email leads to the login modal; a wrong password shows an alert, the right one logs in.
		[Fact]
		public void EmailLoginWithPassword()
		{
			Register(link: false);
			ToInsertEmail();
			Type("inputField", Email);
			Press("nextButton");
			Assert.True(Until(() => IsShown("TT Login Fentaza(Clone)")));
			Assert.Equal("Ann", Shown("userName"));
			Type("passwordInputField", "wrong-pass");
			Press("loginButton");
			AcceptAlert("Wrong password.");
			Assert.False(FentazaSDK.IsLogin);
			Type("passwordInputField", Password);
			Press("loginButton");
			LoggedInAfterSuccessModal();
		}

		// F3: a failed connection or an answer that is not JSON on the email check hides the loading; sent again, an
		// address with reserved URL characters is checked as typed and leads to the login modal.
		[Fact]
		public void EmailCheckFailsThenReservedCharactersReachServer()
		{
			Scenes.Server.RegisterPlayer("ann+quiz&co@mail.example", Password, "Ann", 50);
			ToInsertEmail();
			BestHTTP.HTTPRequest.Handler = new NoNetwork();
			Type("inputField", "ann+quiz&co@mail.example");
			Press("nextButton");
			Assert.True(Until(() => !IsShown("TT Loading(Clone)")), Output.ToString());
			BestHTTP.HTTPRequest.Handler = new Portal();
			Press("nextButton");
			Assert.True(Until(() => !IsShown("TT Loading(Clone)")), Output.ToString());
			BestHTTP.HTTPRequest.Handler = Scenes.Server;
			Press("nextButton");
			Assert.True(Until(() => IsShown("TT Login Fentaza(Clone)")), Output.ToString());
			Assert.Equal("Ann", Shown("userName"));
		}

		// A banned player's right password is refused with the banned alert (403), not logged in.
		[Fact]
		public void BannedPlayerIsRefused()
		{
			Register(link: false);
			Scenes.Server.SetPlayerStatus(Email, "banned");
			ToInsertEmail();
			Type("inputField", Email);
			Press("nextButton");
			Assert.True(Until(() => IsShown("TT Login Fentaza(Clone)")));
			Type("passwordInputField", Password);
			Press("loginButton");
			AcceptAlert("This account has been banned.");
			Assert.False(FentazaSDK.IsLogin);
		}

		// F4: an unknown email leads to sign-up; retyped passwords must match; the player is registered and logged in (Facebook linked).
		[Fact]
		public void SignUpWithUnknownEmail()
		{
			ToInsertEmail();
			Type("inputField", "new@mail.example");
			Press("nextButton");
			Assert.True(Until(() => IsShown("TT SignUp Fentaza(Clone)")));
			Type("passwordInputField", "newpass1");
			Type("retypePasswordInputField", "newpass2");
			Press("signUpButton");
			Assert.Equal("The passwords do not match.", Shown("errorText"));
			Host.Wait(0.5f);
			Assert.True(IsShown("TT SignUp Fentaza(Clone)"));
			Type("retypePasswordInputField", "newpass1");
			Press("signUpButton");
			LoggedInAfterSuccessModal();
			Assert.Equal("new@mail.example", Call(HttpMethod.Get, "/api/player/profile", "Bearer " + Membership(FB.TestAccessToken)).GetProperty("email").GetString());
		}

		// F5: no code for an unknown email (alert); a known one gets a code; a wrong code is refused (alert), the right one resets and logs in.
		[Fact]
		public void ForgotAndResetPassword()
		{
			Register(link: false);
			ToInsertEmail();
			Type("inputField", Email);
			Press("nextButton");
			Assert.True(Until(() => IsShown("TT Login Fentaza(Clone)")));
			Press("forgotPasswordButton");
			Type("inputField", "nobody@mail.example");
			Press("sendCodeButton");
			AcceptAlert("The reset code could not be sent.");
			Type("inputField", Email);
			Press("sendCodeButton");
			AcceptAlert("The reset code was sent to your e-mail.");
			Press("enterCodeButton");
			Type("emailInputField", Email);
			Type("resetCodeInputField", "000000");
			Type("passwordInputField", "brandnew1");
			Type("retypePasswordInputField", "brandnew1");
			Press("submitButton");
			AcceptAlert("The password could not be reset.");
			Type("resetCodeInputField", Scenes.Server.GetResetCode(Email));
			Press("submitButton");
			LoggedInAfterSuccessModal();
			Call(HttpMethod.Post, "/api/player/auth/login", "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Email + ":brandnew1")));
		}
	}
}
