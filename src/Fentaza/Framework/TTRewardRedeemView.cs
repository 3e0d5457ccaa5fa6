/*
 * Unity view for the redeem screen that forwards the content card's login and redeem click events
 * as Strange signals, which the redeem mediator listens to. Card events are hooked only while the
 * object is enabled.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
namespace Fentaza.Framework
{
    public class TTRewardRedeemView : View
    {
        public UIRedeemContentCard redeemContentCard;
        /// <summary>
        /// Holds the last rendered item and is replaced on every Render.
        /// </summary>
        public TTRewardItemModel RewardItemModel { get; private set; }

        public Signal OnRedeemClickSignal = new Signal();
        public Signal OnLoginClickSignal = new Signal();

        private void OnEnable()
        {
            redeemContentCard.onLoginClickEvent += OnLoginClick;
            redeemContentCard.onRedeemClickEvent += OnRedeemClick;
        }

        private void OnDisable()
        {
            redeemContentCard.onLoginClickEvent -= OnLoginClick;
            redeemContentCard.onRedeemClickEvent -= OnRedeemClick;
        }

        private void OnRedeemClick()
        {
            OnRedeemClickSignal.Dispatch();
        }

        private void OnLoginClick()
        {
            OnLoginClickSignal.Dispatch();
        }

        /// <summary>
        /// Stores the model, then passes it with both flags to the content card to draw.
        /// </summary>
        public void Render(TTRewardItemModel model, bool isLogin, bool isSufficientFund)
        {
            RewardItemModel = model;
            redeemContentCard.Render(model, isLogin, isSufficientFund);
        }
    }
}
