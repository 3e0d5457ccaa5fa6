/*
 * Signal carrying a save file name and a string result callback.
 */
using System;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class DownloadSaveSignal : Signal<String, Action<String>>
    {
    }
}
