/*
 * Rebuilds the reward history list. RenderContent first returns every card it made last time, then
 * takes one UIHistoryCard from cardPrefab per transaction and adds it under this object in list
 * order. A null list leaves the list empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// The history list: one UIHistoryCard per reward transaction, made from the hidden card
	/// template.
	/// </summary>
	public class UIHistoryContentCard : MonoBehaviour
	{
		public UIHistoryCard cardPrefab;

		private List<UIHistoryCard> _cards = new List<UIHistoryCard>();

		public void RenderContent(List<TTRewardTransactionModel> rewardTransactionList)
		{
			ClearItems();
			if (rewardTransactionList == null) return;

			for (int i = 0; i < rewardTransactionList.Count; i++) {
				UIHistoryCard card = cardPrefab.Spawn();
				card.transform.SetParent(transform);
				// The scale is set back to one after reparenting so every card has the same size
				// under this container.
				card.transform.localScale = Vector3.one;
				card.SetModel(rewardTransactionList[i]);
				_cards.Add(card);
			}
		}

		public void ClearItems()
		{
			// The template itself is hidden here, so only spawned cards appear in the list.
			// Clearing _cards afterwards keeps a card from being recycled twice on the next call.
			cardPrefab.CreatePool();
			cardPrefab.gameObject.SetActive(false);
			for (int i = 0; i < _cards.Count; i++) {
				_cards[i].Recycle();
			}
			_cards.Clear();
		}
	}
}
