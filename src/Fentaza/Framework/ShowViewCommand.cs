/*
 * Opens a view but first requires login unless the view is the reward view; the command stays
 * retained until the view is actually shown.
 */
using System;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
  public class ShowViewCommand : Command
  {
    public ShowViewCommand () {}

    [Inject]
    public TTViewType viewType { get; set; }

    [Inject]
    public IFentazaSDKConfig fentazaSDKconfig { get; set; }

    [Inject]
    public ITTNavigationController nav { get; set; }

    [Inject]
    public LoginSuccessSignal loginSuccessSignal { get; set; }

    [Inject]
    public ShowLoginModalSignal showLogin { get; set; }

    public override void Execute ()
    {
      Retain ();
      fentazaSDKconfig.ShowView ();

      // The listener is added before either branch, so a later login success shows the view;
      // ShowView removes the listener and releases the command.
      loginSuccessSignal.AddListener (ShowView);

      if (!fentazaSDKconfig.isLoggedin && !viewType.Equals(TTViewType.REWARD) ) {

        showLogin.Dispatch(TTLoginModal.SOCIAL_LOGIN);

      } else {

        ShowView ();
      }

    }

    void ShowView ()
    {
      nav.ShowView (viewType);
      loginSuccessSignal.RemoveListener (ShowView);
      Release ();
    }

  }
}
