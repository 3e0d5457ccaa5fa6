/*
 * Parameterless Strange signal; dispatching it passes no data to listeners.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
  public class HideFentazaViewSignal : Signal
  {
    public HideFentazaViewSignal () { }
  }
}
