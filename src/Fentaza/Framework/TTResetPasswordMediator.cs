/*
 * Connects the reset password view to the application. It listens to the view's submit and cancel
 * signals, checks the four submitted strings again, and either shows a localised alert or
 * dispatches ResetPasswordSignal with a new TTResetPasswordCodeModel. Cancel, from the button or
 * from Escape while the SDK view is shown, returns the login modal to its forgot-password state.
 * OnRegister and OnRemove add and remove the same two listeners.
 */
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class TTResetPasswordMediator : Mediator
    {
        public TTResetPasswordMediator()
        {
        }
        
        [Inject]
        public TTResetPasswordView view { get; set; }
        
        [Inject]
        public IFentazaSDKConfig fentazaSDKConfig { get; set; }
        
        [Inject]
        public ShowLoginModalSignal showLoginModal { get; set; }
        
        [Inject]
        public ShowAlertSignal alertSignal { get; set; }
        
        [Inject]
        public ResetPasswordSignal resetPasswordSignal { get; set; }
        
        [Inject]
        public ITTLocalization localization { get; set; }

        public override void OnRegister()
        {
            view.buttonSendNewPasswordClick.AddListener(OnSendPassword);
            view.buttonCancelClick.AddListener(OnCancel);
        }
        
        public override void OnRemove()
        {
            view.buttonSendNewPasswordClick.RemoveListener(OnSendPassword);
            view.buttonCancelClick.RemoveListener(OnCancel);
        }
        
        /// <summary>
        /// The checks stop at the first problem, in this order: empty email, empty code, empty
        /// password, empty retype, then mismatch; an empty code together with mismatched passwords
        /// shows only the empty-code alert. Values dispatched by the view's submit handler have
        /// already passed these checks.
        /// </summary>
        void OnSendPassword(string email, string code, string password, string retypePassword)
        {
            if (string.IsNullOrEmpty(email))
            {
                alertSignal.Dispatch(localization.GetString(TTLocalizationKey.EMPTY_EMAIL), EmptyCallback);
                return;
            }
            
            if (string.IsNullOrEmpty(code))
            {
                alertSignal.Dispatch(localization.GetString(TTLocalizationKey.EMPTY_RESET_CODE), EmptyCallback);
                return;
            }
            
            if (string.IsNullOrEmpty(password))
            {
                alertSignal.Dispatch(localization.GetString(TTLocalizationKey.EMPTY_PASSWORD), EmptyCallback);
                return;
            }
            
            if (string.IsNullOrEmpty(retypePassword))
            {
                alertSignal.Dispatch(localization.GetString(TTLocalizationKey.EMPTY_RETYPE_PASSWORD), EmptyCallback);
                return;
            }
            
            // Check if both password is matched
            if (!password.Equals(retypePassword))
            {
                alertSignal.Dispatch(localization.GetString(TTLocalizationKey.PASSWORD_NOT_MATCH), EmptyCallback);
                return;    
            }
            
            // The retyped value is dropped here; only the confirmed password goes into the model.
            resetPasswordSignal.Dispatch(new TTResetPasswordCodeModel(email, code, password));
        }
        
        void OnCancel()
        {
            showLoginModal.Dispatch(TTLoginModal.FORGOT_PASSWORD);
        }

        /// <summary>
        /// Alert callback that does nothing, for alerts that need no follow-up once dismissed.
        /// </summary>
        void EmptyCallback() {}
        /// <summary>
        /// Polled every frame; Escape counts only while the SDK config reports the view as shown.
        /// </summary>
        void Update()
        {
            if(fentazaSDKConfig.isViewShown && Input.GetKeyDown(KeyCode.Escape))
            {
                OnCancel();
            }
        }
    }
}
