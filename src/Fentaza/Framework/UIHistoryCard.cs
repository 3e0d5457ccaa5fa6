/*
 * History card for one past reward transaction. It shows the reward's name and first photo, and
 * when tapped passes itself through UIRewardEvents.OnHistoryCardClick so the reward view can
 * select its transaction and open the claim screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class UIHistoryCard : MonoBehaviour
    {
        public UIImageLoader image;
        public Button button;
        public Text itemName;
        public TTRewardTransactionModel RewardTransactionModel { get; private set; }

        private void OnEnable()
        {
            button.onClick.AddListener(OnButtonClick);
        }

        private void OnDisable()
        {
            button.onClick.RemoveListener(OnButtonClick);
        }

        private void OnButtonClick()
        {
            UIRewardEvents.OnHistoryCardClick(this);
        }

        /// <summary>
        /// Rendering and the click handler both read RewardTransactionModel, so it must be set
        /// before the card is used.
        /// </summary>
        public void SetModel(TTRewardTransactionModel model)
        {
            RewardTransactionModel = model;
            Render();
        }

        private void Render()
        {
            itemName.text = RewardTransactionModel.RewardInfo.Name;
            // Loads only the first photo, with the placeholder sprite. With no photo, the loader
            // is not called.
            if (RewardTransactionModel.RewardInfo.photoURL.Count > 0)
            {
                image.Load(RewardTransactionModel.RewardInfo.photoURL[0], Resources.Load<Sprite>("TT Placeholder Image/Reward Placeholder Image"));
            }
        }
    }
}
