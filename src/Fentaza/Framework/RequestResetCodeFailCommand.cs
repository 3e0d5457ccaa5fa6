/*
 * Reports that a reset code could not be requested: hides loading and shows a localized failure
 * alert. The command is retained, so it finishes only when the alert's OK callback releases it.
 */
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using strange.extensions.command.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
    public class RequestResetCodeFailCommand : Command 
    {
        #region Injection
        [Inject] public HideLoadingSignal           hideLoading         { get; set; }
        [Inject] public ShowAlertSignal             showAlert           { get; set; }
        [Inject] public ITTLocalization             localization        { get; set; }
        #endregion

        public RequestResetCodeFailCommand(){
        }

        public override void Execute()
        {
            Retain();
            
            hideLoading.Dispatch();
            showAlert.Dispatch(localization.GetString(TTLocalizationKey.REQUEST_RESET_CODE_FAIL),OnOK);
        }
        /// <summary>
        /// Runs when the player dismisses the alert; this is the only place where the command ends.
        /// </summary>
        void OnOK()
        {
            Release();
        }
    }
}
