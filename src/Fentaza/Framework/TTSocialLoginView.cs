/*
 * Unity view with a social login button and a cancel button, each exposed as a parameterless
 * Signal for the mediator. Button listeners are added in OnEnable and removed in OnDisable, so a
 * disabled view dispatches nothing and repeated enables do not stack handlers.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class TTSocialLoginView : View
    {
        public Button loginFacebookButton;
        public Button cancelButon;
        
        public Signal loginFacebookClick = new Signal();
        public Signal cancelClick = new Signal();

        private void OnEnable()
        {
            loginFacebookButton.onClick.AddListener(LoginFacebookClicked);
            cancelButon.onClick.AddListener(CancelClicked);
        }
        
        private void OnDisable()
        {
            loginFacebookButton.onClick.RemoveListener(LoginFacebookClicked);
            cancelButon.onClick.RemoveListener(CancelClicked);
        }
        
        public void LoginFacebookClicked()
        {
            loginFacebookClick.Dispatch();
        }

        public void CancelClicked()
        {
            cancelClick.Dispatch();
        }
    }
}
