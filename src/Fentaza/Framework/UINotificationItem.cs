/*
 * A single notification row with a main button and two sub buttons. SetData fills the texts,
 * starts the image load and picks the sub button actions from the category; each action setter
 * also swaps that button's sprite. Selecting the row shifts the main button 250 units right, and
 * deselecting returns it to zero. Clicks are raised as events carrying this row and, for sub
 * buttons, its action.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class UINotificationItem : MonoBehaviour
	{
		private 	const int 				mainButtonOffset = 250; // temp fix!->hard coded values!!!

		private 		bool 					_isSelected;
		public			RectTransform			mainButtonTransform;
		public 			Text					title;
		public 			Text					description;
		public 			Image					imageSubButtonA;
		public 			Image					imageSubButtonB;
		public			Sprite					okSprite;
		public			Sprite					denySprite;
		public			Sprite					redeemSprite;
		public			Sprite					infoSprite;
		public 			Button 					subButtonA;
		public 			Button 					subButtonB;
		public 			UIImageLoader 			itemImage;

		private 		Button					mainButton;

		private float defaultWidth;

		private 	SubButtonAction				_buttonActionA;
		private 	SubButtonAction				_buttonActionB;

		/// <summary>
		/// Every write repositions the main button, even when the value is unchanged.
		/// </summary>
		public 	bool 							isSelected{
			set{
				this._isSelected = value;
				UpdateMainButtonPosition();
			}

			get {
				return this._isSelected;
			}
		}

		// should be read only!!!
		public TTNotificationItemModel Model{
			get;
			private set;
		}

		public event Action<UINotificationItem> OnNotifItemClick;
		public event Action<UINotificationItem, SubButtonAction> OnSubButtonClicked;

		void Awake()
		{
			// Sets the start position; this needs only mainButtonTransform, so it can run before
			// mainButton is fetched.
			this.isSelected = false;

			this.mainButton = mainButtonTransform.GetComponent<Button>();
		}

		void OnEnable()
		{
			mainButton.onClick.AddListener(OnCLick);
			subButtonA.onClick.AddListener(OnSubButtonA_CLick);
			subButtonB.onClick.AddListener(OnSubButtonB_Click);
		}
		void OnDisable()
		{
			// Deselecting on disable means a recycled row comes back with its main button at rest.
			this.isSelected = false;
			mainButton.onClick.RemoveListener(OnCLick);
			subButtonA.onClick.RemoveListener(OnSubButtonA_CLick);
			subButtonB.onClick.RemoveListener(OnSubButtonB_Click);
		}

		public void SetData(TTNotificationItemModel model)
		{
			this.title.text = model.Title;
			this.description.text = model.Description;
			this.Model = model;



			// Reward notifications get redeem and more-info; every other category gets OK and
			// deny.
			switch(model.NotifCategory)
			{
			case TTNotificationItemCategory.REWARD:
				buttonActionA = SubButtonAction.NOTIF_REDEEM;
				buttonActionB = SubButtonAction.NOTIF_MORE_INFO;
				break;
			default:
				buttonActionA = SubButtonAction.NOTIF_OK;
				buttonActionB = SubButtonAction.NOTIF_DENY;
				break;
			}


			// The placeholder comes from Resources at that path; Resources.Load returns null if it
			// is missing.
			itemImage.Load(model.ImageURL, Resources.Load<Sprite>("TT Placeholder Image/Avatar Placeholder Image"));
		}

		// Event Handler Functions
		void OnCLick()
		{
			if(OnNotifItemClick != null)
				OnNotifItemClick(this);
		}
		void OnSubButtonA_CLick()
		{
			if(OnSubButtonClicked != null)
				OnSubButtonClicked(this, buttonActionA);
		}
		void OnSubButtonB_Click()
		{
			if(OnSubButtonClicked != null)
				OnSubButtonClicked(this, buttonActionB);
		}

		void UpdateMainButtonPosition()
		{
			if(_isSelected)
			{
				// With offset 250 the button sits at (250, 0) in its anchored frame.
				mainButtonTransform.anchoredPosition = Vector2.right * mainButtonOffset;
			}
			else
			{
				mainButtonTransform.anchoredPosition = Vector2.zero;
			}
		}

		private SubButtonAction buttonActionA{
			set{
				this._buttonActionA = value;
				imageSubButtonA.sprite = SetSubButtonSprite(value);

			}
			get{
				return this._buttonActionA;
			}
		}

		private SubButtonAction buttonActionB{
			set{
				this._buttonActionB = value;
				imageSubButtonB.sprite = SetSubButtonSprite(value);
			}
			get{
				return this._buttonActionB;
			}
		}

		private Sprite SetSubButtonSprite(SubButtonAction bt)
		{
			// okSprite is also the result for any action not listed below.
			Sprite sp = okSprite;
			switch(bt)
			{
			case SubButtonAction.NOTIF_OK:
				sp = okSprite;
				break;
			case SubButtonAction.NOTIF_DENY:
				sp = denySprite;
				break;
			case SubButtonAction.NOTIF_REDEEM:
				sp = redeemSprite;
				break;
			case SubButtonAction.NOTIF_MORE_INFO:
				sp = infoSprite;
				break;
			}

			return sp;
		}

		public override string ToString()
		{
			// Gives logs, such as the removal message in UINotificationScrollView, a readable
			// form.
			return string.Format ("[UINotificationItem: isSelected={0}, Model={1}]", isSelected, Model);
		}
	}
}
