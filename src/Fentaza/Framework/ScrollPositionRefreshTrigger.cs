/*
 * Raises OnTrigger once whenever the content's anchored y falls to or below refreshPosition,
 * checked each LateUpdate.
 */
using UnityEngine;
using System;

namespace Fentaza.Framework
{
	public class ScrollPositionRefreshTrigger : MonoBehaviour {

		public RectTransform contentTransform;
		public float refreshPosition;

		private bool isEventSent;

		public event Action OnTrigger;
	
		void LateUpdate()
		{
			if(contentTransform.anchoredPosition.y <= refreshPosition){
				if(!isEventSent)
				{
					if(OnTrigger != null)
						OnTrigger();
					isEventSent = true;
				}
			}
			else{
				// Moving back above the threshold re-arms the trigger for the next pull.
				isEventSent = false;
			}
		}
	}
}
