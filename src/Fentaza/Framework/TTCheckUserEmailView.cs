/*
 * Drives the check-email screen by turning button clicks into its nextClick and cancelClick
 * signals. Next is dispatched only when the input passes validation. On enable it prefills the
 * field from the injected social profile's email and hooks the buttons. It unhooks them on
 * disable, so repeated enables do not stack listeners.
 */
using System.Text.RegularExpressions;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework {
	/// <summary>
	/// This class controls the logic behavior of check user email UI. All UI element binding will be done here.
	/// </summary>
	public class TTCheckUserEmailView : View
	{
		public Button nextButton;
		public Button cancelButton;

        public TTInputField inputField;

		[Inject]
		public ITTLocalization localization { get; set; }

		[Inject]
		public TTSocialProfile profile { get; set; }
		
		public Signal<string> nextClick = new Signal<string>();

		public Signal cancelClick = new Signal();

		private void OnEnable()
		{
			// Runs the view's Start before the buttons are hooked and the injected profile is
			// read.
			Start ();
			nextButton.onClick.AddListener(NextClicked);
			cancelButton.onClick.AddListener(CancelClicked);

			FillEmailIfAvailable();
		}

		private void OnDisable()
		{
			nextButton.onClick.RemoveListener(NextClicked);
			cancelButton.onClick.RemoveListener(CancelClicked);
		}

		private void NextClicked () 
		{
			if (IsInputFieldContentIsEmail()) {
				nextClick.Dispatch (inputField.text);
			}
		}

		private void CancelClicked()
		{
			cancelClick.Dispatch ();
		}

		/// <summary>
		/// Empty text shows the empty-email error. Otherwise the text is matched case-insensitively
		/// against an email pattern, and the format error is shown on a mismatch. Either error
		/// returns false, so nothing is dispatched.
		/// </summary>
		private bool IsInputFieldContentIsEmail()
		{
			if (string.IsNullOrEmpty(inputField.text))
			{
                inputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_EMAIL));
				return false;
			}

			if (Regex.IsMatch(inputField.text, @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase))
			{
				return true;
			}

            inputField.ShowError(localization.GetString(TTLocalizationKey.EMAIL_FORMAT_WRONG));
			return false;
		}

		private void FillEmailIfAvailable()
		{
            // Overwrites whatever the field held with the profile email, whatever that value is.
            inputField.text = profile.email;
		}
	}
}
