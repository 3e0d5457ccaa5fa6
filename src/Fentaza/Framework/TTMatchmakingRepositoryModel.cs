/*
 * Holds the match being played, stored by PlayMatchCommand before gameplay starts.
 */
using UnityEngine;

namespace Fentaza.Framework
{
	public class TTMatchmakingRepositoryModel : ITTMatchmakingRepositoryModel
	{
		public TTMatchmakingRepositoryModel ()
		{
		}

		public TTMatchModel currentActiveMatch { get; set; }

	}
}
