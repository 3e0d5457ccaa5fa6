/*
 * Exposes the player's friends as a list of player models.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public interface ITTPlayerFriends
	{
		List<TTPlayerModel> PlayerFriends { get; }
	}
}
