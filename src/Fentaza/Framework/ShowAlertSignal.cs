/*
 * Signal carrying a message string and an Action to its listeners.
 */
using System;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class ShowAlertSignal : Signal<string, System.Action>
	{
		public ShowAlertSignal () { }
	}
}
