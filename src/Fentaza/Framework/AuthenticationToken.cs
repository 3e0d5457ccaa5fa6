/*
 * Holds the player token and membership token strings, injected as IAuthenticationToken.
 */
namespace Fentaza.Framework
{
    public class AuthenticationToken : IAuthenticationToken
    {

        public AuthenticationToken ()
        {
        }

        public string playerToken { get;set; }
        public string membershipToken { get;set; }
    
    }
}
