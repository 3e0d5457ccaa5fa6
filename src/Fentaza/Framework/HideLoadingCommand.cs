/*
 * Command that asks the navigator to hide its loading pop-up; it takes no arguments.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
  public class HideLoadingCommand : Command {

    public HideLoadingCommand () { }

    [Inject]
    public ITTNavigationController nav { get; set; }

    public override void Execute ()
    {
      nav.HideLoading ();
    }
  }
}
