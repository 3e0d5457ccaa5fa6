/*
 * Static event hub that lets reward cards and sub-screens reach the reward view without holding a
 * reference to it. Each raise method checks for subscribers first, so raising an event nobody
 * listens to does nothing.
 */
using System;

namespace Fentaza.Framework
{
	/// <summary>
	/// Events of the reward screens: cards and sub-screens raise them, TTRewardView listens.
	/// </summary>
	public static class UIRewardEvents
	{
		/// <summary>
		/// These events are static, so they keep their subscribers alive until those subscribers
		/// remove themselves. A subscriber that never unsubscribes keeps receiving events after its
		/// screen is gone.
		/// </summary>
		public static event Action<UICatalogueCard> onCatalogueCardClickedEvent;
		public static event Action<UIHistoryCard> onHistoryCardClickedEvent;
		public static event Action onLoginCompletedEvent;
		public static event Action goToSurveyEvent;
		public static event Action goToClaimEvent;
		public static event Action goToAddressEvent;

		public static void OnCatalogueCardClick(UICatalogueCard card)
		{
			if (onCatalogueCardClickedEvent != null) onCatalogueCardClickedEvent(card);
		}

		public static void OnHistoryCardClick(UIHistoryCard card)
		{
			if (onHistoryCardClickedEvent != null) onHistoryCardClickedEvent(card);
		}

		public static void OnLoginCompleted()
		{
			if (onLoginCompletedEvent != null) onLoginCompletedEvent();
		}

		public static void GotoSurvey()
		{
			if (goToSurveyEvent != null) goToSurveyEvent();
		}

		public static void GotoClaim()
		{
			if (goToClaimEvent != null) goToClaimEvent();
		}

		public static void GotoAddress()
		{
			if (goToAddressEvent != null) goToAddressEvent();
		}
	}
}
