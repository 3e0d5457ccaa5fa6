/*
 * Modal view shown at the end of a match that titles the result, places the winner crown and
 * exposes its close button click as a signal. Titles read from the defender's side: an attacker
 * win shows the lose text and a defender win shows the win text, the reverse of the archive view.
 */
using strange.extensions.signal.impl;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class TTEndMatchView : TTMatchModalView
	{
		[Inject]
		public ITTLocalization localization { get; set; }

		public Button closeButton;
		public Text title;
		public TTMatchWinnerCrownView winnerCrownView;

		public Signal onCloseClick = new Signal();

		public override void SetData(TTMatchModel model)
		{
			base.Awake();

			base.SetData (model);

			switch (model.Winner)
			{
				case "attacker":
					title.text = localization.GetString(TTLocalizationKey.YOU_LOSE);
					break;
				case "defender":
					title.text = localization.GetString(TTLocalizationKey.YOU_WIN);
					break;
				default:
					title.text = string.Empty;
					break;
			}

			winnerCrownView.SetWinner (model.Winner);
		}

		protected override void AddButtonListener()
		{
			closeButton.onClick.AddListener (OnCloseClick);
		}
		
		protected override void RemoveButtonListener()
		{
			closeButton.onClick.RemoveListener(OnCloseClick);
		}

		private void OnCloseClick()
		{
			onCloseClick.Dispatch ();
		}
	}
}
