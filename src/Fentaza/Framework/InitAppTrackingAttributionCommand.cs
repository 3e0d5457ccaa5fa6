/*
 * Initializes the injected app tracking and attribution service synchronously; the log line
 * appears only in debug builds.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class InitAppTrackingAttributionCommand : Command
    {
        [Inject]
        public IAppTrackingAttributionService service { get; set; }

        public override void Execute()
        {
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("[App Tracking and Attribution] Init");
            service.Init();
        }
    }
}
