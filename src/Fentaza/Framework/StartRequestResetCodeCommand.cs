/*
 * Shows the loading indicator with the localized REQUEST_RESET_CODE_PROCESS text as a reset-code
 * request starts. The command does not retain itself, so it completes right after the dispatch.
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
    public class StartRequestResetCodeCommand : Command 
    {
        #region injection
        [Inject] public ShowLoadingSignal           showLoading         { get; set; }

        [Inject] public ITTLocalization			    localization		{ get; set; }
		#endregion

        public StartRequestResetCodeCommand(){
        }

        public override void Execute()
        {
            showLoading.Dispatch(localization.GetString(TTLocalizationKey.REQUEST_RESET_CODE_PROCESS));
        }      
    }
}
