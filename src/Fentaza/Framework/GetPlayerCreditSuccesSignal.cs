/*
 * Parameterless Strange signal, so listeners learn only that it fired.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class GetPlayerCreditSuccesSignal : Signal
	{
	}
}
