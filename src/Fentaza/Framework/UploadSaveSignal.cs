/*
 * Signal carrying a save file name, its bytes and a bool result callback.
 */
using System;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class UploadSaveSignal : Signal<String, Byte[], Action<bool>>
    {
    }
}
