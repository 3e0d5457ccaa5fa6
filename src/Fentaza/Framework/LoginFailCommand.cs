/*
 * Handles a failed login by hiding the loading indicator and, for statuses 401 and 403, showing a
 * localized alert. The command is retained so it stays alive until the player dismisses the alert,
 * and the alert's OK callback releases it. The HTTP status to react to comes in by injection.
 */
using System.Text;

using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;
using System.Net;

namespace Fentaza.Framework
{
	public class LoginFailCommand : Command 
	{
		#region Injection
		[Inject] public HideLoadingSignal         hideLoading           { get; set; }
		[Inject] public ShowAlertSignal             showAlert           { get; set; }
		[Inject] public ITTLocalization             localization        { get; set; }
		[Inject] public HttpStatusCode              httpStatusCode      { get; set; }
		#endregion

		public LoginFailCommand(){
		}

		
		public override void Execute()
		{
			Retain();
			
			hideLoading.Dispatch();

			// Only 401 (wrong password) and 403 (banned) show an alert; with any other status no
			// alert appears and the command is released at once.
			switch (httpStatusCode) {
				case HttpStatusCode.Unauthorized:
					showAlert.Dispatch(localization.GetString(TTLocalizationKey.LOGIN_FAIL_PASSWORD_WRONG),OnOK);
					break;
				case HttpStatusCode.Forbidden:
					showAlert.Dispatch(localization.GetString(TTLocalizationKey.LOGIN_FAIL_BANNED),OnOK);
					break;
				default:
					Release();
					break;
			}
		}
		/// <summary>
		/// Alert callback; releasing here ends the command only once the player has dismissed the
		/// alert.
		/// </summary>
		void OnOK()
		{
			Release();
		}
	}
}
