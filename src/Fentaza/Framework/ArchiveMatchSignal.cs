/*
 * Signal carrying a match and a bool completion callback for archiving.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class ArchiveMatchSignal : Signal<TTMatchModel, Action<bool>> {
	}
}
