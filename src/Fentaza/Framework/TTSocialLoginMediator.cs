/*
 * Turns the social login view's button signals into application signals: loginFacebookClick
 * dispatches SocialLoginSignal and cancelClick dispatches CancelLoginSignal. Escape pressed while
 * the SDK view is shown acts as cancel. Listeners are added in OnRegister and removed in OnRemove.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Fentaza.Framework
{
    public class TTSocialLoginMediator : Mediator
    {
        public TTSocialLoginMediator()
        {
        }
        
        [Inject]
        public TTSocialLoginView view { get; set; }
        
        [Inject]
        public IFentazaSDKConfig fentazaSDKConfig { get; set; }
        
        [Inject]
        public CancelLoginSignal cancelLoginSignal { get; set; }
        
        [Inject]
        public SocialLoginSignal socialLoginSignal { get; set; }

        public override void OnRegister()
        {
            view.loginFacebookClick.AddListener(OnLoginFacebookClicked);
            view.cancelClick.AddListener(OnCancelClicked);
        }
        
        public override void OnRemove()
        {
            view.loginFacebookClick.RemoveListener(OnLoginFacebookClicked);
            view.cancelClick.RemoveListener(OnCancelClicked);
        }
        
        void OnLoginFacebookClicked()
        {
            socialLoginSignal.Dispatch();
        }
        
        void OnCancelClicked()
        {
            cancelLoginSignal.Dispatch();
        }
        
        void Update()
        {
            if(fentazaSDKConfig.isViewShown && Input.GetKeyDown(KeyCode.Escape))
            {
                OnCancelClicked();
            }
        }
    }
}
