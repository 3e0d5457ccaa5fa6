/*
 * Drives the redeem screen for the reward item currently selected in the repository. It renders
 * that item together with the login state and whether the player's credits cover the price. A
 * redeem click goes to an address step if the item needs a physical address, otherwise to a survey
 * if it has one, otherwise straight to the redeem signal with empty answers, moving to the claim
 * screen on success. Login success is listened to only between a login click and the next login
 * success.
 */
using strange.extensions.mediation.impl;
namespace Fentaza.Framework
{
    public class TTRewardRedeemMediator : Mediator
    {
        /// <summary>
        /// Set after the first RenderView in OnRegister, so OnEnable re-renders only once
        /// registration has happened.
        /// </summary>
        private bool isBindingDone = false;

        #region Dependencies

        [Inject]
        public TTRewardRedeemView view { get; set; }
        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }
        [Inject]
        public IFentazaSDKConfig fentazaSDKconfig { get; set; }
        [Inject]
        public ITTPlayerProfile playerProfile { get; set; }

        [Inject]
        public RedeemRewardSignal redeemReward { get; set; }
        [Inject]
        public ShowLoginModalSignal showLogin { get; set; }
        [Inject]
        public LoginSuccessSignal loginSuccessSignal { get; set; }

        #endregion

        private bool isLogin
        {
            get
            {
                return fentazaSDKconfig.isLoggedin;
            }
        }
        /// <summary>
        /// True when credits are at least the selected item's local price. For example, 100 credits
        /// against a price of 100 gives true, and 99 gives false. It reads SelectedRewardItem, so
        /// an item must be selected before rendering.
        /// </summary>
        private bool isSufficientfFund
        {
            get
            {
                if (playerProfile.Credits >= rewardRepo.SelectedRewardItem.LocalPrice)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public override void OnRegister()
        {
            view.OnLoginClickSignal.AddListener(LoginClick);
            view.OnRedeemClickSignal.AddListener(RedeemClick);
            if (!isBindingDone)
            {
                UnityEngine.Debug.Log("register");
                RenderView();
                isBindingDone = true;
            }
        }

        public override void OnRemove()
        {
            view.OnLoginClickSignal.RemoveListener(LoginClick);
            view.OnRedeemClickSignal.RemoveListener(RedeemClick);
            // Also drops the login-success listener, in case the mediator is removed while a login
            // started by LoginClick is still pending.
            loginSuccessSignal.RemoveListener(OnCompleteLogin);
        }

        private void OnEnable()
        {
            if (isBindingDone)
            {
                RenderView();
            }
        }

        private void LoginClick()
        {
            // Subscribed here rather than in OnRegister so the listener is live only from a login
            // click until the next login success; OnCompleteLogin unsubscribes it.
            loginSuccessSignal.AddListener(OnCompleteLogin);
            showLogin.Dispatch(TTLoginModal.SOCIAL_LOGIN);
        }

        private void OnCompleteLogin()
        {
            loginSuccessSignal.RemoveListener(OnCompleteLogin);
            // Raises the shared UI event so the reward view updates its header login state, then
            // re-renders so isLogin and the funds check are read again.
            UIRewardEvents.OnLoginCompleted();
            RenderView();
        }

        private void RedeemClick()
        {
            // The address check comes first, so an item with both an address type and a survey
            // goes to the address step. SurveyAction is set to Redeem so the survey screen later
            // dispatches a redeem rather than a claim.
            if (rewardRepo.SelectedRewardItem.RewardDistribution.AddressType != TTPhysicalAddressType.None)
            {
                rewardRepo.SurveyAction = TTSurveyAction.Redeem;
                UIRewardEvents.GotoAddress();
            }
            else if (rewardRepo.SelectedRewardItem.Survey != null)
            {
                rewardRepo.SurveyAction = TTSurveyAction.Redeem;
                UIRewardEvents.GotoSurvey();
            }
            else
            {
                RedeemItem();
            }
        }

        private void RedeemItem()
        {
            // No survey applies on this path, so an empty answer set is sent.
            SurveyAnswers surveyAnswers = new SurveyAnswers();
            redeemReward.Dispatch(surveyAnswers, OnItemRedeemed);
        }

        /// <summary>
        /// On failure nothing happens and the redeem screen stays as it is.
        /// </summary>
        private void OnItemRedeemed(bool isSuccess)
        {
            if (isSuccess == true)
            {
                UIRewardEvents.GotoClaim();
            }
        }

        private void RenderView()
        {
            view.Render(rewardRepo.SelectedRewardItem, isLogin, isSufficientfFund);
        }
    }
}
