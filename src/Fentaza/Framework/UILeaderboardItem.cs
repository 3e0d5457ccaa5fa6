/*
 * Renders one leaderboard row. SetData stores an item model and renders its score, player name and
 * avatar. A click on the optional button raises OnLeaderboardItemClick with the stored model. The
 * button is hooked on enable and unhooked on disable, and both steps are skipped when no button is
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Fentaza.Framework;

namespace Fentaza.Framework
{
	public class UILeaderboardItem : MonoBehaviour
	{
		public Text nameText;
		public Text scoreText;
        public Button button;
        public UIImageLoader image;
        
		public UILeaderboardItemModel Model { get; private set; }

        public event Action<UILeaderboardItemModel> OnLeaderboardItemClick;

        void OnEnable()
        {
            if (button != null)
            {
                button.onClick.AddListener(OnClick);
            }
        }

        void OnDisable()
        {
            if (button != null)
            {
                button.onClick.RemoveListener(OnClick);
            }
        }

        void OnClick()
        {
            if (OnLeaderboardItemClick != null)
            {
                OnLeaderboardItemClick(Model);
            }
        }

		public void SetData(UILeaderboardItemModel model)
		{
			Debug.Log (model);
			this.Model = model;
			Render();
		}

		void Render()
		{
			scoreText.text = Model.ScoreModel.Score.ToString ();

			// Rows without a player get an empty name and load no avatar; otherwise the photo URL
			// and a placeholder sprite from Resources go to the loader.
			if (Model.ScoreModel.Player != null) {
				image.Load(Model.ScoreModel.Player.PhotoURL, Resources.Load <Sprite>("TT Placeholder Image/Avatar Placeholder Image"));
			}

			if (Model.ScoreModel.Player == null) {
				nameText.text = string.Empty;
			} else {
				nameText.text = Model.ScoreModel.Player.Name;
			}
		}
	}
}
