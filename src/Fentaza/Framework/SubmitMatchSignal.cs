/*
 * Signal carrying a match, an int score and a callback receiving the updated match.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class SubmitMatchSignal : Signal<TTMatchModel, int, Action<TTMatchModel>> {
	}
}
