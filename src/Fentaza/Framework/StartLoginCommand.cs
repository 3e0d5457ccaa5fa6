/*
 * Shows the loading indicator with the localized LOGIN_PROCESS text as the login starts. The
 * command does not retain itself, so it completes as soon as the signal has been dispatched.
 */
using System.Text;

using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class StartLoginCommand : Command 
    {
        #region Injection

        [Inject]    public ShowLoadingSignal        showLoading     { get; set; }
		[Inject]	public ITTLocalization			localization	{ get; set; }

        #endregion

        #region Main Thread

        public StartLoginCommand(){

        }

        public override void Execute()
        {
			showLoading.Dispatch (localization.GetString(TTLocalizationKey.LOGIN_PROCESS));
        }

        #endregion
    }
}
