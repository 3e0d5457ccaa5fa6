/*
 * Shared, settable list of the player's friends, filled by the friends request.
 */
using System.Collections.Generic;

namespace Fentaza.Framework{
	public class TTPlayerFriends : ITTPlayerFriends{
		private List<TTPlayerModel> _friends = new List<TTPlayerModel>();

		public List<TTPlayerModel> PlayerFriends{
			get{ return _friends; }
			set{ _friends = value; }
		}
	}
}
