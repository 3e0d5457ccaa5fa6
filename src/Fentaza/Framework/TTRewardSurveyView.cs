/*
 * Survey screen view that relays the content card's submit event, with its answers, through
 * OnSubmitSignal to the survey mediator. Its two Render overloads let the card show either a
 * catalogue item or a past transaction.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace Fentaza.Framework
{
    public class TTRewardSurveyView : View
    {
        public UISurveyContentCard surveyContentCard;
        public Signal<SurveyAnswers> OnSubmitSignal = new Signal<SurveyAnswers>();

        /// <summary>
        /// Hooked on enable and unhooked on disable, so submits are forwarded only while the screen
        /// is active.
        /// </summary>
        private void OnEnable()
        {
            surveyContentCard.onSubmitClickEvent += OnSubmitClick;
        }

        private void OnDisable()
        {
            surveyContentCard.onSubmitClickEvent -= OnSubmitClick;
        }

        private void OnSubmitClick(SurveyAnswers surveyAnswers)
        {
            OnSubmitSignal.Dispatch(surveyAnswers);
        }

        public void Render(TTRewardItemModel model)
        {
            surveyContentCard.Render(model);
        }

        public void Render(TTRewardTransactionModel model)
        {
            surveyContentCard.Render(model);
        }
    }
}
