/*
 * Connects the forgot-password view to the app. The email from the send button goes out on
 * RequestPasswordResetCodeSignal, the enter-code button switches the login modal to
 * RESET_PASSWORD, and back or the Escape key returns it to LOGIN_FENTAZA. Listeners are added in
 * OnRegister and removed in OnRemove, so the two lists must stay paired.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTForgotPasswordMediator : Mediator 
	{
        #region Main Thread

        [Inject] public TTForgotPasswordView    view                        {get;set;}
        [Inject] public IFentazaSDKConfig      fentazaSDKConfig           {get;set;}
        [Inject] public ShowLoginModalSignal    showLoginSignal             {get;set;}
		[Inject] public RequestPasswordResetCodeSignal requestPasswordResetCodeSignal {get;set;}
		[Inject] public ShowAlertSignal			alertSignal					{get;set;}
		[Inject] public ITTLocalization			localization				{get;set;}

        public TTForgotPasswordMediator () {

        }

        public override void OnRegister ()
        {
			view.buttonSendClick.AddListener (OnButtonSendClicked);
			view.buttonEnterCodeClick.AddListener (OnButtonEnterCodeClicked);
			view.buttonBackClick.AddListener (OnButtonBackClicked);
        }

        public override void OnRemove ()
        {
			view.buttonSendClick.RemoveListener (OnButtonSendClicked);
			view.buttonEnterCodeClick.RemoveListener (OnButtonEnterCodeClicked);
			view.buttonBackClick.RemoveListener (OnButtonBackClicked);

        }

        #endregion

		void OnButtonSendClicked(string email)
		{
			// The email arrives here only after passing the view's empty check and format check.
			requestPasswordResetCodeSignal.Dispatch (email);
		}

		void OnButtonEnterCodeClicked()
		{
			showLoginSignal.Dispatch (TTLoginModal.RESET_PASSWORD);
		}

		void OnButtonBackClicked()
		{
            showLoginSignal.Dispatch (TTLoginModal.LOGIN_FENTAZA);
		}

        void EmptyCallback(){

        }

        /// <summary>
        /// Unity calls this every frame; Escape acts as back only while the SDK config reports its
        /// view as shown.
        /// </summary>
        void Update()
        {
            if (fentazaSDKConfig.isViewShown && Input.GetKeyDown(KeyCode.Escape)) {
                OnButtonBackClicked ();
            }
        }
	}

}
