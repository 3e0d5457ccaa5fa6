/*
 * Catalogue card that shows one reward item's name, price and first photo, plus a banner when the
 * item is fully redeemed. When tapped, it raises UIRewardEvents.OnCatalogueCardClick with itself,
 * so the reward view can read its item and open the redeem screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class UICatalogueCard : MonoBehaviour
    {
        public UIImageLoader image;
        public GameObject fullyRedeemedBanner;
        public Button button;
        public Text itemName;
        public Text itemPrice;

        public TTRewardItemModel RewardItemModel { get; private set; }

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
            UIRewardEvents.OnCatalogueCardClick(this);
        }

        /// <summary>
        /// Rendering and the click handler both read RewardItemModel, so the card needs a model
        /// before it is used.
        /// </summary>
        public void SetModel(TTRewardItemModel model)
        {
            RewardItemModel = model;
            Render();
        }

        private void Render()
        {
            itemName.text = RewardItemModel.RewardInfo.Name;
            itemPrice.text = RewardItemModel.LocalPrice.ToString();
            // Only the first photo is loaded, with the bundled placeholder sprite passed
            // alongside. With no photos, the loader is not called.
            if (RewardItemModel.RewardInfo.photoURL.Count > 0)
            {
                image.Load(RewardItemModel.RewardInfo.photoURL[0],Resources.Load<Sprite>("TT Placeholder Image/Reward Placeholder Image"));
            }

            // Fully redeemed when uses reach the total, but a total of 0 never counts. For
            // example, 5 of 5 shows the banner, while 4 of 5 or 3 of 0 hides it.
            if (RewardItemModel.RewardCode.UseCount >= RewardItemModel.RewardCode.Total && RewardItemModel.RewardCode.Total != 0)
            {
                fullyRedeemedBanner.SetActive(true);
            }
            else
            {
                fullyRedeemedBanner.SetActive(false);
            }
        }
    }
}
