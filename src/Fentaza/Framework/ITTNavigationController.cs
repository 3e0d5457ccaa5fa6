/*
 * Declares the SDK's UI navigation: showing and hiding views and match or login modals, alerts
 * with an OK callback, loading messages, toasts, a modal-enable setter, the active view, and
 * teardown.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
  public interface ITTNavigationController
  {
    void ShowView(TTViewType view);
    void ShowMatchModal(TTMatchModal modal, TTMatchModel matchModel);
    void ShowLoginModal(TTLoginModal modal);
    void HideView();
    void HideModal();
    void ShowAlert(string message, System.Action OnOK);
    void ShowLoading(string message);
    void HideLoading();
    bool EnableCurrentViewModal { set; }
    void ShowToast(List<string> messages, System.Action OnClick);
    TTViewType ActiveView { get; }
    void DestroyViewsAndModals();
  }
}
