/*
 * Runs once auto login has succeeded: it marks the shared SDK config as logged in, then logs that
 * the token was authenticated.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class AutoLoginCompletedCommand : Command
    {
        [Inject]
        public IFentazaSDKConfig fentazaSDKconfig {get;set;}

        public override void Execute()
        {
            fentazaSDKconfig.Login();

            Debug.Log("[Start] Token Authenticated");
            Debug.LogWarning("[Start] Auto Login Completed");
        }
    }
}
