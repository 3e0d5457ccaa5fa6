/*
 * Starts AppsFlyer attribution: the configured dev key and the bundle ID as app ID are set before
 * trackAppLaunch reports the launch.
 */
namespace Fentaza.Framework
{
    public class AppsFlyerService : IAppTrackingAttributionService
    {
        private string AppId
        {
            get { return FentazaPlatformSettings.BUNDLE_ID; }
        }

        public void Init(){
            AppsFlyer.setAppsFlyerKey(FentazaAnalyticsSettings.AppsFlyerDevKey);
            AppsFlyer.setAppID (AppId);
            AppsFlyer.trackAppLaunch ();
        }
    }
}
