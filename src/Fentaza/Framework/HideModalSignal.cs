/*
 * Parameterless Strange signal; dispatching it passes no data to listeners.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
  public class HideModalSignal : Signal
  {
    public HideModalSignal () { }
  }
}
