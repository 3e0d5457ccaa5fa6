/*
 * Signal carrying a string and a TTViewType to its listeners.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework {
	public class GotoRewardThenTriggerAchievementSignal : Signal<string, TTViewType> {
		
	}
}
