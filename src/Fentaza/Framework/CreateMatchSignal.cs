/*
 * Signal carrying a string, a player and a callback that receives a match model.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class CreateMatchSignal : Signal<string, TTPlayerModel, Action<TTMatchModel>> {
	}
}
