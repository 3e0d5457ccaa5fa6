/*
 * Declares three parameterless StrangeIoC signals: one that requests a social login and two that
 * report its success or failure.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class SocialLoginSignal : Signal
    {
        public SocialLoginSignal()
        {
        }
    }
    
    public class SocialLoginSuccessSignal : Signal
    {
        public SocialLoginSuccessSignal()
        {
        }
    }
    
    public class SocialLoginFailSignal : Signal
    {
        public SocialLoginFailSignal()
        {
        }
    }
}
