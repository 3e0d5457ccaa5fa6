/*
 * Signal carrying the match to cancel and a callback told whether cancelling succeeded.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class CancelMatchSignal : Signal<TTMatchModel,Action<bool>> {
	}
}
