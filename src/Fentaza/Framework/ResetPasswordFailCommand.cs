/*
 * Reacts to a failed password reset by hiding the loading indicator and showing the localised
 * failure alert. Retain in Execute and Release in the alert's OK callback keep the command alive
 * until the player dismisses the alert.
 */
using strange.extensions.command.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
    public class ResetPasswordFailCommand : Command
    {
        public ResetPasswordFailCommand()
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
            showAlert.Dispatch(localization.GetString(TTLocalizationKey.RESET_PASSWORD_FAIL), OnOK);
        }
        
        void OnOK()
        {
            Release();
        }
    }

}
