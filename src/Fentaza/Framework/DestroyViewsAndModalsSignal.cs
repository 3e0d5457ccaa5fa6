/*
 * Parameterless Strange signal; listeners receive no arguments when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
  public class DestroyViewsAndModalsSignal : Signal
  {
    public DestroyViewsAndModalsSignal () { }
  }
}
