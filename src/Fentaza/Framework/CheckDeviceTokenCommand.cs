/*
 * Looks for a saved membership token before auto login. Execute first resets the shared config to
 * logged out, then copies the PlayerPrefs "membershipToken" value into the injected token. A
 * missing key or an empty stored value fails the command, and the Fail override logs the cancel
 * warning; a non-empty token lets the command finish normally.
 */
using UnityEngine;
using SecureMe;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Fentaza.Framework
{
    public class CheckDeviceTokenCommand : Command
    {
        [Inject]
        public IAuthenticationToken token { get; set; }

        [Inject]
        public IFentazaSDKConfig fentazaSDKconfig {get;set;}

        public override void Execute()
        {
            Debug.Log("[Start] Checking Saved Token In Device");
            fentazaSDKconfig.Logout();
            CheckTokenInDevice();
        }

        void CheckTokenInDevice()
        {
            if (PlayerPrefs.HasKey("membershipToken"))
            {
                token.membershipToken = PlayerPrefs.GetString("membershipToken");
                Debug.Log("[Start] Token available in device");
                if (string.IsNullOrEmpty(token.membershipToken))
                {
                    Fail();
                    return;
                }

                Debug.Log("[Start] Checking Token Authenticity");
            }
            else
            {
                // With no saved key, the token is set to empty, so it does not keep a value it
                // held before.
                token.membershipToken = string.Empty;
                Fail();
                return;
            }
        }

        public override void Fail()
        {
            base.Fail();
            Debug.LogWarning("[Start] Membership Token Not Available in Device, Cancel Auto Login Process");
        }
    }
}
