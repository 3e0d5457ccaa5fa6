/*
 * Command that forwards its injected message list and click callback to the navigator, which shows
 * the messages one after another as a toast.
 */
using System;
using strange.extensions.command.impl;
using System.Collections.Generic;

namespace Fentaza.Framework
{
  public class ShowToastCommand : Command
  {
    public ShowToastCommand () {}

    [Inject]
    public ITTNavigationController nav { get; set; }

    [Inject]
    public List<string> messages { get; set; }

    [Inject]
    public Action OnCLick { get; set; }

    public override void Execute ()
    {
      nav.ShowToast (messages, OnCLick);
    }
  }
}
