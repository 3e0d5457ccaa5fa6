using Facebook;

namespace Fentaza.Framework
{
    /// <summary>
    /// Reads the Facebook SDK's session state as it is now.
    /// </summary>
    public class FacebookSocialModel : ISocialModel
    {
        public bool IsInitialized {
            get { return FB.IsInitialized; }
        }

        public bool IsLoggedIn {
            get { return FB.IsLoggedIn; }
        }

        public string AccessToken {
            get { return FB.AccessToken; }
        }
    }
}
