/*
 * Shows the loading indicator with the localised sign-up progress text and returns at once;
 * SignUpFailCommand is one place in this code that hides it again.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class StartSignUpCommand : Command
    {
        public StartSignUpCommand()
        {
        }
        
        [Inject]
        public ShowLoadingSignal showLoading { get; set; }
        
        [Inject]
        public ITTLocalization localization { get; set; }
        
        public override void Execute()
        {
            showLoading.Dispatch(localization.GetString(TTLocalizationKey.SIGNUP_PROCESS));
        }
    }

}
