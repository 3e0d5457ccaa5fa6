/*
 * Signal carrying a leaderboard id string and the match to play.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class PlayMatchSignal : Signal<string, TTMatchModel> {
	}
}
