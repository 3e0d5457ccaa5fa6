/*
 * Signal carrying a match modal type and the match model for it.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
  public class ShowMatchModalSignal : Signal<TTMatchModal,TTMatchModel>
  {
    public ShowMatchModalSignal () { }
  }
}
