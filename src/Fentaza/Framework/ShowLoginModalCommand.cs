/*
 * Command that tells the SDK config a modal is opening, then has the navigator show the login
 * modal chosen by the injected type.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
  public class ShowLoginModalCommand : Command
  {
    public ShowLoginModalCommand () {}

    [Inject]
    public IFentazaSDKConfig fentazaSDKconfig { get; set; }

    [Inject]
    public ITTNavigationController nav { get; set; }

    [Inject]
    public TTLoginModal modalType { get; set; }

    public override void Execute ()
    {
      fentazaSDKconfig.ShowModal ();
      nav.ShowLoginModal (modalType);
    }
  }
}
