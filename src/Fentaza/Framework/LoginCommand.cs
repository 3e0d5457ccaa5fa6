/*
 * Declares the StrangeIoC signals for the login, sign-up, password-reset, membership and unlink
 * flows, plus a command that asks the game backend whether an email address is registered. The
 * command retains itself and shows a loading message. It then sends a GET request built from the
 * escaped email, with device, locale and app authorization headers. Its reply callbacks fill the
 * injected social profile and login model and fire the registered or not-found signal, or fall
 * back to Fail, and both callbacks release the command when done.
 */
using System;
using System.Collections.Generic;
using System.Net;
using LitJson;
using UnityEngine;
using strange.extensions.command.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
	public class LoginSignal : strange.extensions.signal.impl.Signal { }

	public class LoginSuccessSignal : strange.extensions.signal.impl.Signal { }

	public class LoginFailSignal : strange.extensions.signal.impl.Signal<HttpStatusCode> { }

	public class CancelLoginSignal : strange.extensions.signal.impl.Signal { }

	public class LoginCompleteOKSignal : strange.extensions.signal.impl.Signal { }

	public class SignUpSignal : strange.extensions.signal.impl.Signal { }

	public class SignUpFailSignal : strange.extensions.signal.impl.Signal { }

    public class RequestPasswordResetCodeSignal : strange.extensions.signal.impl.Signal<string> { }

	public class RequestResetCodeFailSignal : strange.extensions.signal.impl.Signal { }

	public class ResetPasswordSignal : strange.extensions.signal.impl.Signal<TTResetPasswordCodeModel> { }

	public class ResetPasswordRegisterSignal : strange.extensions.signal.impl.Signal { }

	public class ResetPasswordFailSignal : strange.extensions.signal.impl.Signal { }

	public class LogoutSignal : strange.extensions.signal.impl.Signal { }

	public class CheckUserMailSignal : strange.extensions.signal.impl.Signal<string> { }

	public class UserRegisteredSignal : strange.extensions.signal.impl.Signal { }

	public class UserNotFoundSignal : strange.extensions.signal.impl.Signal { }

	public class MembershipAvailableSignal : strange.extensions.signal.impl.Signal { }

	public class MembershipNotFoundSignal : strange.extensions.signal.impl.Signal { }

	public class UnlinkFacebookSignal : strange.extensions.signal.impl.Signal { }

	public class UnlinkSuccessSignal : strange.extensions.signal.impl.Signal { }

	public class UnlinkFailSignal : strange.extensions.signal.impl.Signal { }

	public class CheckUserMailCommand : Command
    {
		/// <summary>
		/// Base request address; the escaped email is appended as the value of its email query
		/// parameter.
		/// </summary>
		const string URIstring = "https://api.gamebackend.example/api/player/auth/checkEmail?email=";
		/// <summary>
		/// Authorization header value in the form "App id:secret", built per command instance from
		/// the platform settings.
		/// </summary>
		private string AppAuthorization = string.Format("App {0}:{1}", FentazaPlatformSettings.GAME_APP_ID, FentazaPlatformSettings.GAME_APP_SECRET);

		/// <summary>
		/// Injected email to check; it becomes the query value and, on a 200, 304 or 404 reply, the
		/// stored username.
		/// </summary>
		[Inject]
		public string email { get; set; }

		[Inject]
		public TTSocialProfile socialProfile { get; set; }

		[Inject]
		public TTUserLoginModel userLoginModel { get; set; }

		[Inject]
		public UserRegisteredSignal userRegisteredSignal { get; set; }

		[Inject]
		public UserNotFoundSignal userNotFoundSignal { get; set; }

        [Inject]
        public ShowLoadingSignal showLoading { get; set; }

        [Inject]
        public HideLoadingSignal hideLoading { get; set; }

		[Inject]
		public ITTLocalization localization { get; set; }

		public override void Execute()
		{
			// Retain keeps the command alive until Release in OnRequestComplete or OnError, because the reply
			// arrives asynchronously.
			Retain();
			if (Debug.isDebugBuild)
			{
				Debug.Log("[Login] Checking User Email...");
			}


            showLoading.Dispatch(localization.GetString(TTLocalizationKey.CHECKING_USER_EMAIL));
			String uriString = URIstring + Uri.EscapeDataString(email);

			if (Debug.isDebugBuild)
			{
				Debug.Log("[Login] " + uriString);
			}
			// Each command fetches its own service instance; the request and all headers are
			// configured on it before Send dispatches it.
			ITTRestService service = injectionBinder.GetInstance<ITTRestService>();
			
			service.SetRequest(new Uri(uriString),
				TThttpMethod.Get,
				OnRequestComplete,
				OnError);
            service.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            service.SetHeader("Language", TTLocale.Language);
            service.SetHeader("Country", TTLocale.Country);
            service.SetHeader("Authorization", AppAuthorization);
			service.Send();
		}

		private void OnRequestComplete(HttpStatusCode statusCode, String responseText)
		{
			// 200 and 304 both count as registered. Fields missing from the JSON body keep the
			// profile's current values, e.g. a body with only name leaves email and photoURL
			// unchanged.
			if (statusCode == HttpStatusCode.OK | statusCode == HttpStatusCode.NotModified)	// success
			{
				if (Debug.isDebugBuild)
				{
					Debug.Log("[Login] User Registered");
				}
                // A KeyNotFoundException or JsonException while reading the body switches to Fail
                // instead of the registered signal.
                try {
					JsonData data = JsonMapper.ToObject(responseText);
                    socialProfile.name = data.Keys.Contains("name") ? (string)data["name"] : socialProfile.name;
				    socialProfile.email = data.Keys.Contains("email") ? (string)data["email"] : socialProfile.email;
				    socialProfile.photoURL = data.Keys.Contains("photoURL") ? (string)data["photoURL"] : socialProfile.photoURL;
					userLoginModel.Username = email;
                    hideLoading.Dispatch();
				    userRegisteredSignal.Dispatch();
				} catch (KeyNotFoundException) {
					Fail ();
				} catch (JsonException) {
					hideLoading.Dispatch();
					Fail ();
				}
			}
			else if (statusCode == HttpStatusCode.NotFound)
			{
				if (Debug.isDebugBuild)
				{
					Debug.Log("[Login] User Not Found");
				}
				// A 404 means the address is unknown, yet it is still stored as the username
				// before the not-found signal fires.
				userLoginModel.Username = email;
                hideLoading.Dispatch();
				userNotFoundSignal.Dispatch();
			}
			else
			{
				// Any other status, e.g. 500, is logged in debug builds as "status-body" and ends
				// in Fail.
				String errorMessage = statusCode + "-" + responseText;

				if (Debug.isDebugBuild)
				{
					Debug.LogWarning("[Login] Error Checking Player Email: " + errorMessage);
				}
                hideLoading.Dispatch();
				Fail();
			}

			// Release balances the Retain in Execute for every status branch above.
			Release();
		}

		/// <summary>
		/// Error callback given to the service; the message is ignored, and the command fails and
		/// releases just as an unexpected status would.
		/// </summary>
		private void OnError(String errorMessage)
		{
			hideLoading.Dispatch();
			Fail();
			Release();
		}
	}
}
