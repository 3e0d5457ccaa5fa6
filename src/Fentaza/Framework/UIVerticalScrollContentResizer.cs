/*
 * Sets its own height to the number of children after the first, multiplied by the first child's
 * height.
 */
using UnityEngine;

namespace Fentaza.Framework
{
	public class UIVerticalScrollContentResizer : MonoBehaviour
	{
		private	RectTransform	myRectTransform;
		private int 			itemCount;
		private int 			_lastItemCount;
		private float 			controlHeight;

		void Awake()
		{
			myRectTransform = GetComponent<RectTransform>();

			if(transform.childCount > 0 )
			{
				controlHeight = transform.GetChild(0).GetComponent<RectTransform>().rect.size.y;
				myRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, controlHeight);
			}
		}

		public void Update ()
		{
			// The first child is left out: with five children of height 40 the height becomes 4 ×
			// 40 = 160, and it is set only when the count changes.
			itemCount = transform.childCount - 1;
			float size = itemCount * controlHeight;

			if(_lastItemCount != itemCount)
			{
				myRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size);
				_lastItemCount = itemCount;
			}
		}
	}

}
