/*
 * Signal carrying the TTLoginModal value that selects which login modal appears.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class ShowLoginModalSignal : Signal<TTLoginModal>
	{
		public ShowLoginModalSignal () {}
	}
}
