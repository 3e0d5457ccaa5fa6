/*
 * Command that logs the request, closes the current modal in the navigator, and then tells the SDK
 * config that the modal is hidden.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
  public class HideFentazaModalCommand : Command
  {
    public HideFentazaModalCommand () {}

    [Inject]
    public ITTNavigationController nav { get; set; }

    [Inject]
    public IFentazaSDKConfig fentazaSDKconfig { get; set; }

    public override void Execute ()
    {
      TTDebug.Log ("[ Hide TT Modal Command ] Hide");

      nav.HideModal ();
      fentazaSDKconfig.HideModal ();
    }

  }
}
