/*
 * Signal carrying a save file name and a bool result callback.
 */
using System;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class DeleteSaveSignal : Signal<String, Action<bool>>
    {
    }
}
