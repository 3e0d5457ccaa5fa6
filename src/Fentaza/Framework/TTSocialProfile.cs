/*
 * Holds the social account's name, email and photo URL, which the login views read.
 */
namespace Fentaza.Framework
{
    public class TTSocialProfile
    {
        public TTSocialProfile ()
        {
        
        }

        public string name {
            get;
            set;
        }
        
        public string email {
            get;
            set;
        }
        
        public string photoURL {
            get;
            set;
        }
    }
}
