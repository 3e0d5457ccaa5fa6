/*
 * Forgot-password screen that clears the email field, shows the social profile picture and
 * forwards its three buttons as signals. Button listeners are added in OnEnable and removed in
 * OnDisable, so they stay balanced however often the screen is shown. The send signal carries the
 * typed text only after it passes an empty check and an email format check; a failed check shows a
 * localized error on the field instead.
 */
using System.Security;
using System.Text;
using System.Text.RegularExpressions;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTForgotPasswordView : View 
	{
		#region Main Thread

		public TTInputField inputField;
		public Button sendCodeButton;
		public Button enterCodeButton;
		public Button cancelButton;

		public UIImageLoader playerPicture;

		public Signal<string> buttonSendClick = new Signal<string>();
		public Signal buttonEnterCodeClick = new Signal();
		public Signal buttonBackClick = new Signal();

		[Inject]	public ITTLocalization		localization	{get;set;}
        [Inject]    public TTSocialProfile      profile         {get;set;}

		void OnEnable(){
			// Start is invoked from OnEnable, before the injected localization and profile are
			// used below.
			Start ();
			
			inputField.text = string.Empty;
			sendCodeButton.onClick.AddListener (SendClicked);
			enterCodeButton.onClick.AddListener (EnterCodeClicked);
			cancelButton.onClick.AddListener (BackClicked);

            playerPicture.Load (profile.photoURL);
        }

		void OnDisable(){
			sendCodeButton.onClick.RemoveListener (SendClicked);
			enterCodeButton.onClick.RemoveListener (EnterCodeClicked);
			cancelButton.onClick.RemoveListener (BackClicked);
		}

		public void SendClicked(){
			if (IsInputFieldContentIsEmail ()) {
				buttonSendClick.Dispatch (inputField.text);
			}
		}

		public void EnterCodeClicked(){
			buttonEnterCodeClick.Dispatch ();
		}

		public void BackClicked(){
			buttonBackClick.Dispatch ();
		}

		bool IsInputFieldContentIsEmail(){

			if(string.IsNullOrEmpty(inputField.text)){
				inputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_EMAIL));
				return false;
			}
			
			// Case-insensitive email test. The local part is either quoted or made of letters,
			// digits and symbols with no two dots in a row, so a..b fails. The domain is either a
			// bracketed dotted-number address or a series of dotted host labels.
			if(Regex.IsMatch (inputField.text, "^(?(\")(\".+?(?<!\\\\)\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9][\\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase)){
				return true;
			}else{
				inputField.ShowError(localization.GetString(TTLocalizationKey.EMAIL_FORMAT_WRONG));
                return false;
			}
		}    

		#endregion
	}
}
