/*
 * Lists pooled notification rows under the Content child and, through clicks, keeps at most one
 * row selected. Sub button clicks are forwarded as OnSubbuttonActionClick with the row's model.
 * RefreshScrollViewContent and RemoveItem change notifItems and then call RenderItems to parent
 * and show the rows. ClearItems and OnDisable recycle all of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;

namespace Fentaza.Framework
{
	public class UINotificationScrollView : MonoBehaviour {

		public UINotificationItem 	itemPrefab;
		private RectTransform contentView;

		private List<UINotificationItem> notifItems = new List<UINotificationItem>();

		public event Action<TTNotificationItemModel, SubButtonAction> OnSubbuttonActionClick;

		void Awake()
		{
			contentView = transform.Find("Content").GetComponent<RectTransform>();
			itemPrefab.CreatePool<UINotificationItem>();

			itemPrefab.gameObject.SetActive(false);
		}

		void OnDisable()
		{
			ClearItems();
		}

		public void RefreshScrollViewContent(List<TTNotificationItemModel> itemModels)
		{
			ClearItems();

			// Populate Scroll View with Notification Items
			for(int i = 0; i < itemModels.Count; i++)
			{
				UINotificationItem item = itemPrefab.Spawn<UINotificationItem>();
				item.SetData(itemModels[i]);
				item.OnNotifItemClick += OnNotificationItemClicked;
				item.OnSubButtonClicked += OnNotificationSubButtonClicked;

				notifItems.Add(item);
			}

			RenderItems();
		}

		public void ClearItems()
		{
			for(int i = 0; i < notifItems.Count; i++)
			{
				notifItems[i].OnNotifItemClick -= OnNotificationItemClicked;
				notifItems[i].OnSubButtonClicked -= OnNotificationSubButtonClicked;
				notifItems[i].Recycle<UINotificationItem>();
			}

			notifItems.Clear();
		}
		public void RemoveItem(TTNotificationItemModel item)
		{
			try{
				// Single throws unless exactly one row's model Equals item; the catch logs it and
				// leaves the list unchanged.
				UINotificationItem itemToDelete = notifItems.Single(e=>e.Model.Equals(item));
				Debug.Log("Remove Item from pool "+ itemToDelete);

				// Handlers are removed before recycling so the pooled row no longer reports to
				// this view.
				itemToDelete.OnNotifItemClick -= OnNotificationItemClicked;
				itemToDelete.OnSubButtonClicked -= OnNotificationSubButtonClicked;

				notifItems.Remove(itemToDelete);
				itemToDelete.Recycle<UINotificationItem>();

				RenderItems();
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
		}
		private void OnNotificationItemClicked(UINotificationItem item)
		{
			// Clicking the selected row deselects it; clicking another deselects all and selects
			// that one. For example, with row A selected and row B clicked, A moves back and B
			// moves right.
			if(item.isSelected)
			{
				item.isSelected = false;
			}
			else
			{
				for(int i = 0; i < notifItems.Count; i++)
				{	
					notifItems[i].isSelected = false;
				}

				item.isSelected = true;
			}

		}
		private void OnNotificationSubButtonClicked(UINotificationItem item, SubButtonAction buttonAction)
		{
			if(OnSubbuttonActionClick != null)
				OnSubbuttonActionClick(item.Model, buttonAction);
		}

		private void RenderItems()
		{
			for(int i = 0; i < notifItems.Count; i++)
			{	
				// Every row is re-parented, not just new ones; SetParent keeps world scale by
				// default, so the scale is reset.
				RectTransform myRectTransform = notifItems[i].GetComponent<RectTransform>();
				myRectTransform.SetParent(contentView);
				myRectTransform.localScale = Vector3.one;
				myRectTransform.gameObject.SetActive(true);
			}
		}
	}
}
