/*
 * Declares the SDK's state switches as paired calls (show or hide view and modal, log in or out,
 * start or end matchmaking), read-only flags for three of them, and a view-state event.
 */
namespace Fentaza.Framework
{
    /// <summary>
    /// SDK state flags: login, view/modal shown, matchmaking.
    /// </summary>
    public interface IFentazaSDKConfig
    {
        event FentazaSDKDelegate.delegateFentazaViewStateHandler onViewShowStateChangedEvent;
        void ShowView();
        void HideView();
        void ShowModal();
        void HideModal();
        void Login();
        void Logout();
        void StartMatchmaking();
        void EndMatchmaking();
        bool isLoggedin { get; }
        bool isViewShown { get; }
        bool isInMatchmaking { get; }
    }
}
