/*
 * Logs out of the social service only when the social model reports a session, so running it while
 * logged out does nothing. It does not wait for the logout to complete.
 */
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    public class SocialLogoutCommand : Command
    {
        public SocialLogoutCommand()
        {
        }
        
        [Inject]
        public ISocialService socialService { get; set; }
        
        [Inject]
        public ISocialModel socialModel { get; set; }
        
        public override void Execute()
        {
            if(socialModel.IsLoggedIn)
            {
                socialService.Logout();
            }
        }
    }
}
