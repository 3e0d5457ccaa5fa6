/*
 * Swaps a row's action icon between the win and lose sprites assigned in the inspector; the two
 * setters hold no state of their own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class UILeaderboardItemInfo : MonoBehaviour {
		public Image actionIcon;

        public Sprite winSprite;
        public Sprite loseSprite;

        public void SetWinIcon()
		{
            actionIcon.sprite = winSprite;
		}

		public void SetLoseIcon()
		{
            actionIcon.sprite = loseSprite;
		}
	}
}
