/*
 * Signal carrying a list of toast messages and a click callback.
 */
using System;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace Fentaza.Framework
{
  public class ShowToastSignal : Signal<List<string>, Action>
  {
    public ShowToastSignal () { }
  }
}
