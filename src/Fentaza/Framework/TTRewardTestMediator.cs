/*
 * Mediator for an IMGUI test panel that maps each button signal from the view to one reward
 * backend signal and writes the results to the Unity log rather than to the screen. Listeners are
 * added on register and removed on remove through paired helpers. Those helpers must be kept in
 * step whenever a button is added.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
    public class TTRewardTestMediator : Mediator
    {
        #region Dependencies
        [Inject]
        public TTRewardTestView view { get; set; }

        [Inject]
        public HideFentazaViewSignal hideFentazaView { get; set; }
        [Inject]
        public GetRewardListSignal getRewardListSignal { get; set; }
        [Inject]
        public GetRewardTransactionListSignal getRewardTransactionListSignal { get; set; }
        [Inject]
        public RedeemRewardSignal redeemRewardSignal { get; set; }
        [Inject]
        public ClaimRewardSignal claimRewardSignal { get; set; }
        #endregion

        private const string rewardDistributionId = "000000000000000000000fd1";
        private const string rewardTransactionId = "54b4e12575f75e997b35eaac";

        public override void OnRegister()
        {
            AddListeners();
        }

        public override void OnRemove()
        {
            RemoveListeners();
        }

        /// <summary>
        /// Each AddListener here has a matching RemoveListener in RemoveListeners.
        /// </summary>
        private void AddListeners()
        {
            view.onCloseSignal.AddListener(OnHideClicked);
            view.onGetRewardListSignal.AddListener(GetRewardList);
            view.onGetRewardTransactionListSignal.AddListener(GetRewardTransactionList);
            view.onRedeemRewardSignal.AddListener(RedeemReward);
            view.onClaimRewardSignal.AddListener(ClaimReward);
        }

        private void RemoveListeners()
        {
            view.onCloseSignal.RemoveListener(OnHideClicked);
            view.onGetRewardListSignal.RemoveListener(GetRewardList);
            view.onGetRewardTransactionListSignal.RemoveListener(GetRewardTransactionList);
            view.onRedeemRewardSignal.RemoveListener(RedeemReward);
            view.onClaimRewardSignal.RemoveListener(ClaimReward);
        }

        private void GetRewardList()
        {
            // Requests the full list with TTRewardCategory.None. The callback logs each item's
            // name.
            getRewardListSignal.Dispatch(TTRewardCategory.None, OnRewardListCompleted);
        }

        private void GetRewardTransactionList()
        {
            // The callback logs each transaction's reward name.
            getRewardTransactionListSignal.Dispatch(OnRewardTransactionCompleted);
        }

        private void RedeemReward()
        {
            var survey = new SurveyAnswers();
            // Fixed sample answers, one text answer and one list answer, let the redeem path with
            // survey data run without the survey screen.
            survey.AddAnswer("Jordan");
            survey.AddAnswer(new List<string>(){"red"});
            // The log prefix tells redeem results apart from claim results in the log.
            redeemRewardSignal.Dispatch(survey, isSuccess => UnityEngine.Debug.Log("=== [Redeem Reward] === " + isSuccess));
        }

        private void ClaimReward()
        {
            // The claim is sent with an empty answer set.
            claimRewardSignal.Dispatch(new SurveyAnswers(), isSuccess => UnityEngine.Debug.Log("=== [Claim Reward] === " + isSuccess));
        }

        private void OnHideClicked()
        {
			UnityEngine.Debug.Log ("Hide Fentaza View, Back to GAME view");
            hideFentazaView.Dispatch();
        }

        /// <summary>
        /// With an empty list, only the header line is logged.
        /// </summary>
        private void OnRewardListCompleted(List<TTRewardItemModel> rewardItems)
        {
            UnityEngine.Debug.Log("=== [Reward List] ===");
            for (int i = 0; i < rewardItems.Count; i++)
            {
                UnityEngine.Debug.Log(rewardItems[i].RewardInfo.Name);
            }
        }

        private void OnRewardTransactionCompleted(List<TTRewardTransactionModel> rewardTransactionItems)
        {
            UnityEngine.Debug.Log("=== [Reward Transaction List] ===");
            for (int i = 0; i < rewardTransactionItems.Count; i++)
            {
                UnityEngine.Debug.Log(rewardTransactionItems[i].RewardInfo.Name);
            }
        }
    }
}
