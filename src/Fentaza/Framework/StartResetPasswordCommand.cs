/*
 * Shows the loading indicator with the localised reset-in-progress text and returns at once;
 * ResetPasswordFailCommand is one place in this code that hides it again.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class StartResetPasswordCommand : Command
    {
        public StartResetPasswordCommand()
        {
        }
        
        [Inject]
        public ShowLoadingSignal showLoading { get; set; }
        
        [Inject]
        public ITTLocalization localization { get; set; }
        
        public override void Execute()
        {
            showLoading.Dispatch(localization.GetString(TTLocalizationKey.RESET_PASSWORD_PROCESS));
        }
    }

}
