/*
 * Signal carrying the TTViewType to open.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class ShowViewSignal : Signal<TTViewType>
	{
		public ShowViewSignal () { }
	}
}
