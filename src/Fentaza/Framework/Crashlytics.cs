/*
 * Turns crash and feedback-form requests into dispatches of signals injected on the SDK instance.
 */
namespace Fentaza.Framework {
    public partial class FentazaSDK {
        public static class Crashlytics {
            public static void ForceAppCrash () {
                _instance.forceAppCrashSignal.Dispatch ();
            }

            public static void ShowFeedbackForm () {
                _instance.showFeedbackFormSignal.Dispatch ();
            }
        }
    }
}
