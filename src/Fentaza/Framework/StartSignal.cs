/*
 * Parameterless signal; its listeners receive no arguments.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class StartSignal : Signal {
    }
}
