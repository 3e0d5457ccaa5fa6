/*
 * Signal carrying one string, the text for the loading pop-up.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
  public class ShowLoadingSignal : Signal<string>
  {
    public ShowLoadingSignal () { }
  }
}
