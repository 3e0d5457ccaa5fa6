/*
 * Modal view for a finished match that titles the result, places the winner crown and turns its
 * rematch and close button clicks into signals for its mediator. SetData fills the shared modal
 * content through the base class, then sets the title and crown from the winner string.
 */
using strange.extensions.signal.impl;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class TTArchiveMatchView : TTMatchModalView
	{
		[Inject]
		public ITTLocalization localization { get; set; }

		public Button rematchButton;
		public Button closeButton;
		public Text title;
		public TTMatchWinnerCrownView winnerCrownView;

		public Signal onRematchClick = new Signal();
		public Signal onCloseClick = new Signal();
		
		public override void SetData(TTMatchModel model)
		{
			base.Awake ();

			base.SetData (model);

			// Titles assume the local player is the attacker; any other winner value (a tie) clears
			// the title.
			switch (model.Winner)
			{
				case "attacker":
					title.text = localization.GetString(TTLocalizationKey.YOU_WIN);
					break;
				case "defender":
					title.text = localization.GetString(TTLocalizationKey.YOU_LOSE);
					break;
				default:
					title.text = string.Empty;
					break;
			}

			winnerCrownView.SetWinner (model.Winner);
		}

		/// <summary>
		/// The button handlers only forward to the public signals, so the mediator never touches
		/// the Button components.
		/// </summary>
		protected override void AddButtonListener()
		{
			rematchButton.onClick.AddListener(OnRematchClick);
			closeButton.onClick.AddListener (OnCloseClick);
		}

		protected override void RemoveButtonListener()
		{
			rematchButton.onClick.RemoveListener (OnRematchClick);
			closeButton.onClick.RemoveListener(OnCloseClick);
		}

		private void OnRematchClick()
		{
			onRematchClick.Dispatch ();
		}
		
		private void OnCloseClick()
		{
			onCloseClick.Dispatch ();
		}
	}
}
