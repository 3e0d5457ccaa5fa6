/*
 * Connects the reward screen's view to app-wide signals. Close and login clicks from the view
 * become hide and login-modal dispatches, and a login success or a credit update redraws the
 * header. The view is initialised in the first OnRegister, and again on each later enable once
 * isBindingDone is set.
 */
using strange.extensions.mediation.impl;
namespace Fentaza.Framework
{
    public class TTRewardMediator : Mediator
    {
        /// <summary>
        /// Set after the first Init in OnRegister. OnEnable checks it so the view is re-initialised
        /// only after registration has happened.
        /// </summary>
        private bool isBindingDone = false;

        #region Dependencies

        [Inject]
        public TTRewardView view { get; set; }
        [Inject]
        public HideFentazaViewSignal hideFentazaView { get; set; }

        [Inject]
        public ShowLoginModalSignal showLogin { get; set; }
        [Inject]
        public LoginSuccessSignal loginSuccessSignal { get; set; }
        [Inject]
        public GetPlayerCreditSuccesSignal getPlayerCreditSuccessSignal { get; set; }

        #endregion

        public override void OnRegister()
        {
            view.OnCloseClick.AddListener(OnHide);
            view.OnLoginClick.AddListener(OnLogin);
            // Login success and credit updates both end in RenderHeader, which re-reads credits
            // and login state, so either change refreshes the header.
            loginSuccessSignal.AddListener(OnLoginSuccess);
            getPlayerCreditSuccessSignal.AddListener(OnPlayerCreditUpdated);
            if (!isBindingDone)
            {
                UnityEngine.Debug.Log("register");
                view.Init();
                isBindingDone = true;
            }
        }

        public override void OnRemove()
        {
            view.OnCloseClick.RemoveListener(OnHide);
            view.OnLoginClick.RemoveListener(OnLogin);
            loginSuccessSignal.RemoveListener(OnLoginSuccess);
            getPlayerCreditSuccessSignal.RemoveListener(OnPlayerCreditUpdated);
        }

        private void OnEnable()
        {
            if (isBindingDone)
            {
                view.Init();
            }
        }

        private void OnHide()
        {
            hideFentazaView.Dispatch();
        }

        private void OnLogin()
        {
            // Opens the login modal in its SOCIAL_LOGIN mode.
            showLogin.Dispatch(TTLoginModal.SOCIAL_LOGIN);
        }

        private void OnLoginSuccess()
        {
            view.RenderHeader();
        }

        private void OnPlayerCreditUpdated()
        {
            view.RenderHeader();
        }
    }
}
