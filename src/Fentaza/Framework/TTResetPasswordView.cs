/*
 * Unity view for the reset password form, with four input fields, cancel and submit buttons and
 * the player's picture. OnEnable clears the fields, hooks up the buttons and loads the profile
 * photo; OnDisable unhooks the buttons, so enable/disable cycles do not stack listeners. Submit
 * runs CheckInputFields, which marks the first bad field with a localised error. Only when every
 * check passes does it dispatch the four field texts on buttonSendNewPasswordClick for the
 * mediator.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class TTResetPasswordView : View
    {
        public TTInputField emailInputField;
        public TTInputField resetCodeInputField;
        public TTInputField passwordInputField;
        public TTInputField retypePasswordInputField;

        public Button cancelButton;
        public Button submitButton;
        
        public UIImageLoader playerPicture;
        
        /// <summary>
        /// Carries email, reset code, password and retyped password in that order, matching the
        /// mediator's handler parameters.
        /// </summary>
        public Signal<string, string, string, string> buttonSendNewPasswordClick = new Signal<string, string, string, string>();
        public Signal buttonCancelClick = new Signal();
        
        [Inject]
        public ITTLocalization localization { get; set; }
        
        [Inject]
        public TTSocialProfile profile { get; set; }
        
        private void OnEnable()
        {
            // Start is called directly so the base View registers with its context before the
            // injected profile is used below; the fields are then reset so a reopened form shows
            // no earlier input.
            Start();
            emailInputField.text = string.Empty;
            resetCodeInputField.text = string.Empty;
            passwordInputField.text = string.Empty;
            retypePasswordInputField.text = string.Empty;
            
            cancelButton.onClick.AddListener(OnCancelClick);
            submitButton.onClick.AddListener(OnSendNewPasswordClick);
            // Reloaded on every enable, so it follows the profile's current photoURL.
            playerPicture.Load(profile.photoURL);
        }
        
        private void OnDisable()
        {
            cancelButton.onClick.RemoveListener(OnCancelClick);
            submitButton.onClick.RemoveListener(OnSendNewPasswordClick);
        }
        
        public void OnSendNewPasswordClick()
        {
            if (CheckInputFields())
                buttonSendNewPasswordClick.Dispatch(emailInputField.text, resetCodeInputField.text, passwordInputField.text, retypePasswordInputField.text);
        }
        
        public void OnCancelClick()
        {
            buttonCancelClick.Dispatch();
        }
        
        /// <summary>
        /// Returns false at the first failing check, and only that field shows an error. The order
        /// is empty email, code, password and retype, then email format, a length of at least 6,
        /// then match. For example, "abc12" typed twice fails the length rule (5 &lt; 6) and shows
        /// PASSWORD_MUST_BE_6 on the password field.
        /// </summary>
        bool CheckInputFields()
        {
            // Check for empty
            if (string.IsNullOrEmpty(emailInputField.text))
            {
                emailInputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_FIELD));
                return false;
            }
            
            if (string.IsNullOrEmpty(resetCodeInputField.text))
            {
                resetCodeInputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_FIELD));
                return false;
            }
            
            if (string.IsNullOrEmpty(passwordInputField.text))
            {
                passwordInputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_FIELD));
                return false;
            }
            
            if (string.IsNullOrEmpty(retypePasswordInputField.text))
            {
                retypePasswordInputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_FIELD));
                return false;
            }
            
            // Check for email and password format
            if(!TTUIUtility.IsInputFieldContentIsEmail(emailInputField, 
                                                       localization.GetString(TTLocalizationKey.EMPTY_EMAIL),
                                                       localization.GetString(TTLocalizationKey.EMAIL_FORMAT_WRONG)))
                return false;

            // Check if password is at least 6 character
            if(passwordInputField.text.Length < 6)
            {
                passwordInputField.ShowError(localization.GetString(TTLocalizationKey.PASSWORD_MUST_BE_6));
                return false;
            }

            // Check if both password is matched
            if(!passwordInputField.text.Equals(retypePasswordInputField.text))
            {
                retypePasswordInputField.ShowError(localization.GetString(TTLocalizationKey.PASSWORD_NOT_MATCH));
                return false;
            }

            // Reached only when all seven checks pass.
            return true;
        }
    }
}
