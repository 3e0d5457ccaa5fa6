/*
 * Shows one player's name, score and photo; the photo loads through UIImageLoader with a
 * placeholder sprite from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTMatchAvatarView : View
	{
		public UIImageLoader avatarImage;
		public Text avatarName;
		public Text avatarScore;
		
		public void SetAvatarData(TTPlayerModel playerModel, int score)
		{
			avatarName.text = playerModel.Name;
			// A score of -1, the model's value for unknown, shows as ???.
			avatarScore.text = string.Format("Score : {0}", (score == -1)?"???":score.ToString());
			SetImage (playerModel.PhotoURL);
		}

		private void SetImage(string photoURL){
			avatarImage.Load(photoURL,Resources.Load<Sprite>("TT Placeholder Image/Avatar Placeholder Image"));
		}
	}
}
