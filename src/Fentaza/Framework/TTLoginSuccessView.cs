/*
 * Login-success screen showing the player's picture from the injected player profile, along with
 * the game name and icon from FentazaPlatformSettings. OnEnable hooks the OK and close buttons to
 * the signals the mediator listens to, then renders the three items; OnDisable removes the
 * listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTLoginSuccessView : View 
	{
		#region Main Thread

		public UIImageLoader playerPicture;
		public UIImageLoader gameIcon;
		public Text gamename;

		public Button okButton;
		public Button closeButton;

		[Inject] public ITTPlayerProfile playerProfile {get;set;}

		public Signal OnOKClick = new Signal();
		public Signal OnCancelClick = new Signal();

		void OnEnable(){
			Start ();

			okButton.onClick.AddListener (OnOKClicked);
			closeButton.onClick.AddListener (OnCancelClicked);

			RenderGamename ();
			RenderPicture ();
			RenderGameIcon ();
		}

		void OnDisable(){
			okButton.onClick.RemoveListener (OnOKClicked);
			closeButton.onClick.RemoveListener (OnCancelClicked);
		}

		void OnOKClicked()
		{
			OnOKClick.Dispatch ();
		}

		void OnCancelClicked()
		{
			OnCancelClick.Dispatch ();
		}

		void RenderGamename()
		{
			gamename.text = FentazaPlatformSettings.GAME_NAME;
		}

		void RenderPicture()
		{
            // Shows whatever PhotoURL RequestPlayerProfileCommand last stored in the shared player
            // profile.
            playerPicture.Load (playerProfile.PhotoURL);
		}

		void RenderGameIcon()
		{
			gameIcon.Load (FentazaPlatformSettings.GAME_PHOTO);
		}

		#endregion


	}
}
