/*
 * Logs the player out: clears the in-memory membership token, deletes the copy kept in
 * PlayerPrefs, and tells the SDK config to log out.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class LogoutPlatformCommand : Command 
    {
        [Inject] public IAuthenticationToken        token                { get; set; }
        [Inject] public IFentazaSDKConfig          fentazaSDKconfig    {get;set;}

        public LogoutPlatformCommand(){

        }

        public override void Execute()
        {
            token.membershipToken = string.Empty;
			// The key must match the one ObtainMembershipCommand writes when it saves the token.
			PlayerPrefs.DeleteKey("membershipToken");
            fentazaSDKconfig.Logout ();
        }
    }
}
