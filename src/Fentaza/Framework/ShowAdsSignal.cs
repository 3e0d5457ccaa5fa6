/*
 * Parameterless signal; dispatching it passes no data to listeners.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class ShowAdsSignal : Signal {

    }
}
