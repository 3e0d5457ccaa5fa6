/*
 * Command that notifies the SDK config that the view is hidden, then asks the navigator to hide
 * its view.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
  public class HideFentazaViewCommand : Command
  {
    public HideFentazaViewCommand () {}

    [Inject]
    public IFentazaSDKConfig fentazaSDKconfig { get; set; }

    [Inject]
    public ITTNavigationController nav { get; set; }

    public override void Execute ()
    {
      TTDebug.Log ("[ Hide TT View Command ] Hide");

      fentazaSDKconfig.HideView ();
      nav.HideView ();
    }
  }
}
