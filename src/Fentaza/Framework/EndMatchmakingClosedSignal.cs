/*
 * Parameterless signal dispatched when the end-of-match modal is closed.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class EndMatchmakingClosedSignal : Signal
	{

	}
}
