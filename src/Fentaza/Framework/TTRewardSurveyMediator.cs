/*
 * Mediates the survey screen, which serves both redeeming and claiming. The repository's
 * SurveyAction, set by the screen that navigated here, decides whether the selected catalogue item
 * or the selected transaction is rendered, and whether submitted answers go to the redeem or the
 * claim signal. On success either way it moves to the claim screen.
 */
using strange.extensions.mediation.impl;
namespace Fentaza.Framework
{
    public class TTRewardSurveyMediator : Mediator
    {
        private bool isBindingDone = false;

        private SurveyAnswers surveyAnswers;

        #region Dependencies

        [Inject]
        public TTRewardSurveyView view { get; set; }
        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }

        [Inject]
        public RedeemRewardSignal redeemReward { get; set; }
        [Inject]
        public ClaimRewardSignal claimReward { get; set; }

        #endregion

        public override void OnRegister()
        {
            view.OnSubmitSignal.AddListener(SubmitSurvey);
            if (!isBindingDone)
            {
                RenderView();
                isBindingDone = true;
            }
        }

        public override void OnRemove()
        {
            view.OnSubmitSignal.RemoveListener(SubmitSurvey);
        }

        private void OnEnable()
        {
            if (isBindingDone)
            {
                RenderView();
            }
        }

        private void SubmitSurvey(SurveyAnswers surveyAnswers)
        {
            // Any SurveyAction other than Claim or Redeem falls through without dispatching, so
            // the submission is dropped.
            switch (rewardRepo.SurveyAction)
            {
                case TTSurveyAction.Claim:
                    claimReward.Dispatch(surveyAnswers, OnProcessFinished);
                    break;
                case TTSurveyAction.Redeem:
                    redeemReward.Dispatch(surveyAnswers, OnProcessFinished);
                    break;
            }
        }

        /// <summary>
        /// On failure the survey screen stays, so the answers can be submitted again.
        /// </summary>
        private void OnProcessFinished(bool isSuccess)
        {
            if (isSuccess == true)
            {
                UIRewardEvents.GotoClaim();
            }
        }

        private void RenderView()
        {
            // Mirrors the branch in SubmitSurvey: Claim shows the selected transaction, Redeem
            // shows the selected catalogue item, and any other action renders nothing.
            switch (rewardRepo.SurveyAction)
            {
                case TTSurveyAction.Claim:
                    view.Render(rewardRepo.SelectedRewardTransactionItem);
                    break;
                case TTSurveyAction.Redeem:
                    view.Render(rewardRepo.SelectedRewardItem);
                    break;
            }
        }
    }
}
