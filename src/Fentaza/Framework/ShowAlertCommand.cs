using System;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class ShowAlertCommand : Command {

		public ShowAlertCommand () { }
		
		[Inject]
		public ITTNavigationController nav { get; set; }

		[Inject]
		public string message { get; set; }

		[Inject]
		public Action OnOKCallback { get; set; }

		public override void Execute ()
		{
			// Hold command so it doesn't immediately fire (release will be called on confirmation)
			Retain();

			nav.ShowAlert(message, Callback);
		}

		public void Callback()
		{
			if (OnOKCallback != null)
				OnOKCallback();
			
			// Release command for good
			Release();
		}
	}
}
