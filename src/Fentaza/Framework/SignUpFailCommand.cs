/*
 * Reacts to a failed sign-up by hiding the loading indicator and showing the localised sign-up
 * failure alert. The command is retained in Execute and released only in OnOK, so it lives until
 * the player dismisses the alert.
 */
using strange.extensions.command.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
    public class SignUpFailCommand : Command
    {
        public SignUpFailCommand()
        {
        }
        
        [Inject]
        public HideLoadingSignal hideLoading { get; set; }
        
        [Inject]
        public ShowAlertSignal showAlert { get; set; }
        
        [Inject]
        public ITTLocalization localization { get; set; }
        
        public override void Execute()
        {
            Retain();
            
            hideLoading.Dispatch();
            showAlert.Dispatch(localization.GetString(TTLocalizationKey.SIGNUP_FAIL), OnOK);
        }
        
        void OnOK()
        {
            Release();
        }
    }

}
