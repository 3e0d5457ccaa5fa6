/*
 * Command that marks a modal as shown in the SDK config, then has the navigator open the match
 * modal of the injected type, filled with the injected match model.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
  public class ShowMatchModalCommand : Command
  {
    public ShowMatchModalCommand () {}

    [Inject]
    public IFentazaSDKConfig fentazaSDKconfig { get; set; }

    [Inject]
    public TTMatchModel matchModel { get; set; }

    [Inject]
    public ITTNavigationController nav { get; set; }

    [Inject]
    public TTMatchModal modalType { get; set; }

    public override void Execute ()
    {
      fentazaSDKconfig.ShowModal ();
      nav.ShowMatchModal (modalType, matchModel);
    }
  }
}
