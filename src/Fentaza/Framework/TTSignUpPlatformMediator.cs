/*
 * Mediates the platform sign-up form. A valid password from the view is written into the shared
 * TTUserLoginModel and SignUpSignal is dispatched, leaving the rest of sign-up to whatever handles
 * that signal. Close, from the button or from Escape while the SDK view is shown, dispatches
 * CancelLoginSignal, and the login and forgot-password links switch the login modal to those
 * states. All four view listeners are added in OnRegister and removed in OnRemove.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Fentaza.Framework
{
    public class TTSignUpPlatformMediator : Mediator
    {
        public TTSignUpPlatformMediator()
        {
        }
        
        [Inject]
        public TTSignUpPlatformView view { get; set; }
        
        [Inject]
        public IFentazaSDKConfig fentazaSDKConfig { get; set; }
        
        [Inject]
        public TTUserLoginModel userLoginModel { get; set; }
        
        [Inject]
        public CancelLoginSignal cancelLoginSignal { get; set; }
        
        [Inject]
        public ShowLoginModalSignal showLoginSignal { get; set; }
        
        [Inject]
        public SignUpSignal signUpSignal { get; set; }
        
        [Inject]
        public ShowAlertSignal alertSignal { get; set; }
        
        [Inject]
        public ITTLocalization localization { get; set; }

        public override void OnRegister()
        {
            view.buttonSignUpClick.AddListener(OnSignUpClick);
            view.buttonCloseClick.AddListener(OnCloseClick);
            view.buttonGotoLoginClick.AddListener(OnGotoLoginClick);
            view.buttonGotoForgotPasswordClick.AddListener(OnGotoForgotPasswordClick);
        }
        
        public override void OnRemove()
        {
            view.buttonSignUpClick.RemoveListener(OnSignUpClick);
            view.buttonCloseClick.RemoveListener(OnCloseClick);
            view.buttonGotoLoginClick.RemoveListener(OnGotoLoginClick);
            view.buttonGotoForgotPasswordClick.RemoveListener(OnGotoForgotPasswordClick);
        }
        
        /// <summary>
        /// Only the password is set here, after the view has validated it; the username in the
        /// model is left as it was.
        /// </summary>
        void OnSignUpClick(string password)
        {
            userLoginModel.Password = password;
            signUpSignal.Dispatch();
        }
        
        void OnCloseClick()
        {
            cancelLoginSignal.Dispatch();
        }
        
        void OnGotoLoginClick()
        {
            showLoginSignal.Dispatch(TTLoginModal.LOGIN_FENTAZA);
        }
        
        void OnGotoForgotPasswordClick()
        {
            showLoginSignal.Dispatch(TTLoginModal.FORGOT_PASSWORD);
        }

        void EmptyCallback() {}
        void EmptyPasswordFieldCallback()
        {
            // Resets both password fields through the view.
            view.ClearPasswordFields();
        }
        
        /// <summary>
        /// Polled every frame; the isViewShown check keeps Escape from closing the form while the
        /// SDK view is hidden.
        /// </summary>
        void Update()
        {
            if(fentazaSDKConfig.isViewShown && Input.GetKeyDown(KeyCode.Escape))
            {
                OnCloseClick();
            }
        }
    }
}
