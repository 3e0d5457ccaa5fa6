/*
 * Passes the player profile straight to its content card for display.
 */
using UnityEngine;

using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTRewardPlayerProfileView : View 
	{
		public UIPlayerProfileContentCard content;
		
		public void Render(ITTPlayerProfile playerProfile)
		{
			content.Render(playerProfile);
		}
	}
}
