/*
 * Moves the crown and sparkle graphics onto the winning side by reparenting them to that side's
 * anchor and centering them there.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class TTMatchWinnerCrownView : MonoBehaviour
	{
		public RectTransform winCrown;
		public RectTransform winSparkle;
		public RectTransform attackerSparklePos;
		public RectTransform defenderSparklePos;
		public RectTransform attackerCrownPos;
		public RectTransform defenderCrownPos;

		public void SetWinner(string winner)
		{
			// Only "attacker" or "defender" moves anything; any other value, such as an empty
			// winner for a tie, leaves both where they last were.
			switch (winner)
			{
				case "attacker":
					winCrown.SetParent(attackerCrownPos);
					winCrown.localPosition = Vector2.zero;
					winSparkle.SetParent(attackerSparklePos);
					winSparkle.localPosition = Vector2.zero;
					break;
				case "defender":
					winCrown.SetParent(defenderCrownPos);
					winCrown.localPosition = Vector2.zero;
					winSparkle.SetParent(defenderSparklePos);
					winSparkle.localPosition = Vector2.zero;
					break;
			}
		}
	}
}
