/*
 * Unity view for the sign-up form: two password fields, sign-up and cancel buttons, and the
 * player's photo and name from the injected social profile. OnEnable clears the fields, wires the
 * two buttons and fills in the profile; OnDisable unwires them. Sign-up dispatches the password on
 * buttonSignUpClick only after CheckData passes. GotoLoginClicked and GotoForgotPasswordClicked
 * are public and are not wired to a button here, so they fire only when called from outside this
 * class.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class TTSignUpPlatformView : View
    {
        public TTInputField passwordInputField;
        public TTInputField retypePasswordInputField;
        
        public Button signUpButton;
        
        public Button cancelButton;
        
        public UIImageLoader playerPhoto;
        
        public Text playerName;
        
        /// <summary>
        /// Carries only the password; the retyped copy is used for validation and never leaves the
        /// view.
        /// </summary>
        public Signal<string> buttonSignUpClick = new Signal<string>();
        public Signal buttonCloseClick = new Signal();
        public Signal buttonGotoLoginClick = new Signal();
        public Signal buttonGotoForgotPasswordClick = new Signal();
        
        [Inject]
        public ITTLocalization localization { get; set; }
        
        [Inject]
        public TTSocialProfile profile { get; set; }
        
        #region Unity Methods 

        private void OnEnable()
        {
            // Called directly so the base View registers with its context before the injected
            // profile is read below.
            Start();
            // Both fields are emptied on each enable, so a reopened form never shows a previous
            // password.
            passwordInputField.Clear();
            retypePasswordInputField.Clear();
            passwordInputField.text = string.Empty;
            retypePasswordInputField.text = string.Empty;

            signUpButton.onClick.AddListener(SignUpClicked);
            cancelButton.onClick.AddListener(CloseClicked);
            playerPhoto.Load(profile.photoURL);
            playerName.text = profile.name;
        }
        
        private void OnDisable()
        {
            signUpButton.onClick.RemoveListener(SignUpClicked);
            cancelButton.onClick.RemoveListener(CloseClicked);
        }

        #endregion
        
        public void GotoLoginClicked()
        {
            buttonGotoLoginClick.Dispatch();
        }
        
        public void GotoForgotPasswordClicked()
        {
            buttonGotoForgotPasswordClick.Dispatch();
        }
        
        public void SignUpClicked()
        {
            if (CheckData())
                buttonSignUpClick.Dispatch(passwordInputField.text);
        }
        
        public void CloseClicked()
        {
            buttonCloseClick.Dispatch();
        }
        
        /// <summary>
        /// Called from the mediator's EmptyPasswordFieldCallback to blank both fields.
        /// </summary>
        public void ClearPasswordFields()
        {
            passwordInputField.text = string.Empty;
            retypePasswordInputField.text = string.Empty;
        }
        
        /// <summary>
        /// Stops at the first failing rule, in order: empty password, empty retype, length under 6,
        /// then mismatch. For example, "secret1" with retype "secret2" passes the first three (7 ≥
        /// 6) and shows PASSWORD_NOT_MATCH on the retype field.
        /// </summary>
        bool CheckData()
        {
            // Check for empty
            if (string.IsNullOrEmpty(passwordInputField.text))
            {
                passwordInputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_PASSWORD));
                return false;
            }
            
            if (string.IsNullOrEmpty(retypePasswordInputField.text))
            {
                retypePasswordInputField.ShowError(localization.GetString(TTLocalizationKey.EMPTY_RETYPE_PASSWORD));
                return false;
            }
            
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
            
            return true;
        }
    }
}
