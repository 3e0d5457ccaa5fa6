/*
 * Command that passes its injected message to the navigator, which shows the loading pop-up with
 * that text.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
  public class ShowLoadingCommand : Command {

    public ShowLoadingCommand () { }

    [Inject]
    public ITTNavigationController nav { get; set; }

    [Inject]
    public string message { get; set; }

    public override void Execute ()
    {
      nav.ShowLoading (message);
    }
  }
}
