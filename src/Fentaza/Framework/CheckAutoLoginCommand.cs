/*
 * Gates auto login on ENABLE_AUTO_LOGIN: when it is false, the logout signal is dispatched and the
 * command fails; otherwise Execute returns with no effect.
 */
using UnityEngine;

using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class CheckAutoLoginCommand : Command
    {
        [Inject]
        public LogoutSignal logoutSignal {get;set;}

        public override void Execute()
        {
            if(FentazaPlatformSettings.ENABLE_AUTO_LOGIN == false) {
                Debug.LogWarning("[Start] Disable Auto Login Process");
                logoutSignal.Dispatch();
                Fail();
                return;
            }
        }
    }

}
