using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    /// <summary>
    /// Sends the edited address. The callback reports whether the update succeeded.
    /// </summary>
    public class UpdateAddressSignal : Signal<TTAddressModel,Action<bool>>
    {
    }
}
