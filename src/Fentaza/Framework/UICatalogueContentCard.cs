/*
 * Rebuilds the list on each render: the previous cards go back to the prefab's pool, and one card
 * is spawned per reward, so repeated renders reuse card objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// The catalogue list: one UICatalogueCard per reward item, made from the hidden card template.
	/// </summary>
	public class UICatalogueContentCard : MonoBehaviour
	{
		public UICatalogueCard cardPrefab;

		private List<UICatalogueCard> _cards = new List<UICatalogueCard>();

		public void RenderContent(List<TTRewardItemModel> rewardList)
		{
			ClearItems();
			if (rewardList == null) return;

			for (int i = 0; i < rewardList.Count; i++) {
				UICatalogueCard card = cardPrefab.Spawn();
				card.transform.SetParent(transform);
				card.transform.localScale = Vector3.one;
				card.SetModel(rewardList[i]);
				_cards.Add(card);
			}
		}

		public void ClearItems()
		{
			// The pool is created even when there are no cards. The template is hidden, so only
			// spawned copies, which Spawn activates, appear in the list.
			cardPrefab.CreatePool();
			cardPrefab.gameObject.SetActive(false);
			for (int i = 0; i < _cards.Count; i++) {
				_cards[i].Recycle();
			}
			_cards.Clear();
		}
	}
}
