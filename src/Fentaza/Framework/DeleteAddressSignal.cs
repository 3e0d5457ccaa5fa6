/*
 * Signal carrying the address to delete plus a callback with a bool result.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class DeleteAddressSignal : Signal<TTAddressModel,Action<bool>>
	{
	}
}
