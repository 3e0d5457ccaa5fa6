/*
 * Signal with only a bool callback; the address mediator rerenders the list on true.
 */
using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class GetAddressListSignal : Signal<Action<bool>>
    {
    }
}
