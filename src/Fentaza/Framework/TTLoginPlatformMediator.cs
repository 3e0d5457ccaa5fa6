/*
 * Connects the platform login view to the login flow. A login click with a non-empty password
 * stores it in TTUserLoginModel and dispatches LoginSignal; an empty password shows a localized
 * error on the view and nothing is sent. Close, or Escape while the SDK view is shown, dispatches
 * CancelLoginSignal. The forgot-password and sign-up clicks switch the login modal's state.
 */
using System.Text;

using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTLoginPlatformMediator : Mediator 
	{
        #region Main Thread

        [Inject] public TTLoginPlatformView 	view 			{get;set;}
        [Inject] public IFentazaSDKConfig      fentazaSDKConfig   {get;set;}
		[Inject] public TTUserLoginModel		userLoginModel		{get;set;}

		[Inject] public LoginSignal				loginSignal			{get;set;}
		[Inject] public CancelLoginSignal		cancelLoginSignal	{get;set;}
		[Inject] public ShowLoginModalSignal	showLoginSignal		{get;set;}
		[Inject] public ShowAlertSignal			alertSignal			{get;set;}

		[Inject] public ITTLocalization			localization				{get;set;}

        public TTLoginPlatformMediator ()
        {
           
           
        }

        public override void OnRegister ()
        {
			view.buttonLoginClick.AddListener (OnLoginClicked);
			view.buttonCloseClick.AddListener (OnBackClicked);
            view.buttonForgotPasswordClick.AddListener (OnForgotPasswordClicked);
            view.buttonSignUpClick.AddListener (OnShowSignUpViewClicked);
        }

        public override void OnRemove ()
        {
			view.buttonLoginClick.RemoveListener (OnLoginClicked);
			view.buttonCloseClick.RemoveListener (OnBackClicked);
            view.buttonForgotPasswordClick.RemoveListener (OnForgotPasswordClicked);
            view.buttonSignUpClick.RemoveListener (OnShowSignUpViewClicked);
        }

        #endregion
        
		void OnLoginClicked(string password)
		{
			// Null and empty are both rejected here; a password made only of spaces passes this
			// check.
			if (string.IsNullOrEmpty(password)) {
				view.ShowPasswordError(localization.GetString(TTLocalizationKey.EMPTY_PASSWORD));
				return;
			}

			// Stored before LoginSignal fires, so handlers of that signal read the new password
			// from the shared model.
			userLoginModel.Password = password;

			loginSignal.Dispatch ();
		}

		void OnBackClicked()
		{
			cancelLoginSignal.Dispatch ();
		}

		void OnForgotPasswordClicked()
		{
			showLoginSignal.Dispatch (TTLoginModal.FORGOT_PASSWORD);
		}

        void OnShowSignUpViewClicked()
        {
            showLoginSignal.Dispatch (TTLoginModal.SIGNUP_FENTAZA);
        }

        void EmptyCallback(){

        }

        /// <summary>
        /// Runs every frame; Escape is ignored unless the SDK config reports its view as shown.
        /// </summary>
        void Update()
        {
            if (fentazaSDKConfig.isViewShown && Input.GetKeyDown(KeyCode.Escape)) {
                OnBackClicked ();
            }
        }
	}

}
