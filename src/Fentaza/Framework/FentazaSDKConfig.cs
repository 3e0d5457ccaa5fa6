/*
 * Holds in-memory SDK state flags for login, matchmaking and what is on screen. isViewShown
 * combines the view and modal flags, and each of the four show and hide methods raises
 * onViewShowStateChangedEvent with that combined value, even when it did not change. Login, logout
 * and matchmaking only set their flags and raise no event.
 */
using UnityEngine;

namespace Fentaza.Framework
{
    public class FentazaSDKConfig : IFentazaSDKConfig
    {
        public FentazaSDKConfig()
        {
        }

        private bool _isLogin = false;
        private bool _isViewShown = false;
        private bool _isModalShown = false;
        private bool _isInMatchmaking = false;

        public event FentazaSDKDelegate.delegateFentazaViewStateHandler onViewShowStateChangedEvent;

        public void ShowView(){
            _isViewShown = true;
            if(onViewShowStateChangedEvent != null) {
                onViewShowStateChangedEvent(isViewShown);
            }
        }

        public void HideView() {
            _isViewShown = false;
            if(onViewShowStateChangedEvent != null) {
                onViewShowStateChangedEvent(isViewShown);
            }
        }

        /// <summary>
        /// The event reports isViewShown, not the modal flag on its own.
        /// </summary>
        public void ShowModal() {

            _isModalShown = true;
            if(onViewShowStateChangedEvent != null) {
                onViewShowStateChangedEvent(isViewShown);
            }
        }

        public void HideModal() {

            _isModalShown = false;
            if(onViewShowStateChangedEvent != null) {
                onViewShowStateChangedEvent(isViewShown);
            }
        }

        public void Login() {
            _isLogin = true;
        }

        public void Logout() {
            _isLogin = false;
        }

        public void StartMatchmaking() {
            _isInMatchmaking = true;
        }

        public void EndMatchmaking() {
            _isInMatchmaking = false;
        }

        public bool isLoggedin {
            get {
                return _isLogin;
            }
        }

        public bool isViewShown {
            get {
                // Example: view false and modal true gives true; only both false gives false, so
                // HideModal over a shown view still reports true.
                return _isViewShown || _isModalShown;
            }
        }

        public bool isInMatchmaking {
            get {
                return _isInMatchmaking;
            }
        }
    }
}
