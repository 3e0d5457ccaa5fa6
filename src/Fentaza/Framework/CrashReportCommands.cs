using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    /// <summary>
    /// Makes the crash reporter crash the app, to test crash reporting.
    /// </summary>
    public class ForceAppCrashCommand : Command
    {
        public override void Execute()
        {
            Fabric.Crashlytics.Crashlytics.ForceCrash();
        }
    }

    /// <summary>
    /// Opens the crash reporter's feedback form.
    /// </summary>
    public class ShowFeedbackFormCommand : Command
    {
        public override void Execute()
        {
            Fabric.Crashlytics.Crashlytics.ShowFeedback();
        }
    }
}
