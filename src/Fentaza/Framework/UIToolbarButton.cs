/*
 * A toolbar button that only reports clicks through OnButtonSelected. The toolbar decides the
 * selection and sets isSelected, which shows one of two background children.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class UIToolbarButton : MonoBehaviour
	{
		public event Action<UIToolbarButton> OnButtonSelected;
	
		private bool _isSelected;

		private Button uiItem;
		private GameObject backgroundNormal;
		private GameObject backgroundSelected;

		/// <summary>
		/// Reported by UIToolbar's name event; empty unless set in the Inspector.
		/// </summary>
		public string ButtonName = string.Empty;

		public bool isSelected{
			set{
				backgroundSelected.SetActive(value);
				backgroundNormal.SetActive(!value);

				this._isSelected = value;
			}

			get{
				return this._isSelected;
			}
		}

		void Awake()
		{
			uiItem = GetComponent<Button>();
			backgroundNormal = transform.Find("Background Default").gameObject;
			// Both children must exist with these exact names, or Awake throws.
			backgroundSelected = transform.Find("Background Selected").gameObject;
		}

		void OnEnable()
		{
			uiItem.onClick.AddListener(OnClick);
		}
		void OnDisable()
		{
			uiItem.onClick.RemoveListener(OnClick);
		}

		private void OnClick()
		{
			if(OnButtonSelected != null)
				OnButtonSelected(this);
		}
	}
}
