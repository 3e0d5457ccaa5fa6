/*
 * Starts a social login unless the social model already reports one, and stays retained until the
 * result arrives. Execute subscribes to the success and fail signals, then disables the current
 * modal view and calls the social service. Whichever signal fires leads to ReleaseListener, which
 * re-enables the view, unsubscribes both handlers and releases the command. When the player is
 * already logged in, it releases at once.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class SocialLoginCommand : Command
    {
        public SocialLoginCommand()
        {
        }
        
        [Inject]
        public ISocialService socialService { get; set; }
        
        [Inject]
        public ISocialModel socialModel { get; set; }
        
        [Inject]
        public SocialLoginSuccessSignal loginSuccessSignal { get; set; }
        
        [Inject]
        public SocialLoginFailSignal loginFailSignal { get; set; }
        
        [Inject]
        public ITTNavigationController nav { get; set; }

        
        public override void Execute()
        {
            Retain();
            
            // Listeners are added before Login is called, so a result signalled during Login
            // itself is still caught.
            loginSuccessSignal.AddListener(OnLoginSuccess);
            loginFailSignal.AddListener(OnLoginFail);
            
            if(!socialModel.IsLoggedIn)
            {
                nav.EnableCurrentViewModal = false;
                socialService.Login();
            }
            else
            {
                ReleaseListener();
            }
        }
        
        void OnLoginSuccess()
        {
            ReleaseListener();
        }
        
        /// <summary>
        /// Fail comes before ReleaseListener so the command is marked failed before it is released.
        /// </summary>
        void OnLoginFail()
        {
            Fail();
            ReleaseListener();
        }
        
        /// <summary>
        /// Both listeners are removed so this command instance stops receiving later login signals
        /// once it is done.
        /// </summary>
        void ReleaseListener()
        {
            nav.EnableCurrentViewModal = true;
            loginSuccessSignal.RemoveListener(OnLoginSuccess);
            loginFailSignal.RemoveListener(OnLoginFail);
            Release();
        }

        public override void Fail()
        {
            base.Fail();
        }
    }
}
