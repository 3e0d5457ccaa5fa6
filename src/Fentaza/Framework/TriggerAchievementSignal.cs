/*
 * Signal carrying a string and a callback that receives a transaction model.
 */
using System;
using strange.extensions.signal.impl;

namespace Fentaza.Framework {
	public class TriggerAchievementSignal : Signal<string, Action<TTAchievementTransactionModel>> {
		
	}
}
