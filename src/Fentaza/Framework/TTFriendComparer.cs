/*
 * Treats player models as equal when their ObjectID values match; every hash is 0, so hashed
 * collections compare by Equals alone.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public class TTFriendComparer : IEqualityComparer<TTPlayerModel>
	{
		public bool Equals(TTPlayerModel a, TTPlayerModel b) {
			return a.ObjectID == b.ObjectID;
		}

		public int GetHashCode(TTPlayerModel friend) {
			return 0;
		}
	}
}
