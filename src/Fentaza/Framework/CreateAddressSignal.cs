/*
 * Signal carrying an address and a callback that receives the created address, or null.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class CreateAddressSignal : Signal<TTAddressModel,Action<TTAddressModel>>
	{
	}
}
