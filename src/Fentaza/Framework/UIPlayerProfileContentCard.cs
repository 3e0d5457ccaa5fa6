/*
 * Fills the profile card from an ITTPlayerProfile, with credits shown as plain number text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	/// <summary>
	/// The player's name, e-mail, credits and picture.
	/// </summary>
	public class UIPlayerProfileContentCard : MonoBehaviour
	{
		public Text playerName;
		public Text playerEmail;
		public Text playerCredits;
		public UIImageLoader playerPhoto;

		public void Render(ITTPlayerProfile playerProfile)
		{
			playerName.text = playerProfile.Name;
			playerEmail.text = playerProfile.Email;
			playerCredits.text = playerProfile.Credits.ToString();
			// UIImageLoader shows the avatar placeholder right away. It stays in place if the
			// photo URL is empty or not absolute, or if the download fails.
			playerPhoto.Load(playerProfile.PhotoURL, Resources.Load<Sprite>("TT Placeholder Image/Avatar Placeholder Image"));
		}
	}
}
