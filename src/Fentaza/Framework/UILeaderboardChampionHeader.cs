/*
 * Shows the top leaderboard entry: its name, score, avatar, and a match status icon chosen from
 * the item's category and, for finished matches, the winner. Render stores the model and
 * matchmaking flag. Clear restores placeholder text and turns matchmaking off. Button clicks raise
 * OnHeaderPressed with the stored model only while matchmaking is on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
    public class UILeaderboardChampionHeader : MonoBehaviour
    {
		public Text playerName;
		public Text playerScore;
		public UIImageLoader image;
		public Button button;
		public GameObject vsIcon;
		public Image iconImage;

        public Sprite vsSprite;
        public Sprite playSprite;
        public Sprite pendingSprite;
        public Sprite loseSprite;
        public Sprite winSprite;

        private UILeaderboardItemModel model;

        private bool isMatchmakingEnable;

        public event Action<UILeaderboardItemModel> OnHeaderPressed;

		public void Render(UILeaderboardItemModel model, bool isMatchmakingEnable)
		{
            this.model = model;
            this.isMatchmakingEnable = isMatchmakingEnable;
			// An entry without a player shows an empty name and no avatar, as a row does.
			playerName.text = model.ScoreModel.Player == null ? string.Empty : model.ScoreModel.Player.Name;
			playerScore.text = model.ScoreModel.Score.ToString();
            vsIcon.SetActive(isMatchmakingEnable);

            // A category without a case keeps whatever sprite the icon already had, e.g. the one
            // from the previous render.
            switch(model.Category)
            {
                case TTUILeaderboardItemCategory.MatchOpenForChallenge:
                    iconImage.sprite = vsSprite;
                    break;
                case TTUILeaderboardItemCategory.MatchCreated:
                    iconImage.sprite = playSprite;
                    break;
                case TTUILeaderboardItemCategory.MatchSent:
                    iconImage.sprite = pendingSprite;
                    break;
                case TTUILeaderboardItemCategory.MatchEnded:
                case TTUILeaderboardItemCategory.MatchReadyToArchive:
                    // Winner is compared as a string, with attacker giving the win sprite and
                    // defender the lose sprite; any other value leaves the icon unchanged.
                    switch (model.MatchModel.Winner)
                    {
                        case "attacker":
                            iconImage.sprite = winSprite;
                            break;
                        case "defender":
                            iconImage.sprite = loseSprite;
                            break;
                    }
                    break;
            }

            // Without a player no avatar is loaded, so the image stays as Clear or the previous
            // render left it.
            if (model.ScoreModel.Player != null) {
                image.Load(model.ScoreModel.Player.PhotoURL, Resources.Load<Sprite>("TT Placeholder Image/Avatar Placeholder Image"));
            }
		}

		public void Clear()
		{
			// Placeholder text that stays shown while loading and after a failed request, since
			// both paths clear the header.
			playerName.text = "Champion";
			playerScore.text = "???";
			// Clears the sprite directly on the Image component beside the loader.
			image.GetComponent<Image>().sprite = null;
            vsIcon.SetActive(false);
            isMatchmakingEnable = false;
		}

        void OnEnable()
        {
            button.onClick.AddListener(OnClick);
        }

        void OnDisable()
        {
            button.onClick.RemoveListener(OnClick);
        }

        void OnClick()
        {
            // Clicks do nothing unless matchmaking was enabled at the last Render and the header
            // was not cleared since.
            if (!isMatchmakingEnable) return;
            if (OnHeaderPressed != null) {
                OnHeaderPressed(model);    
            }
        }
	}
}
