// Stand-in for the BestHTTP HTTP client (BestHTTP.Authentication.Credentials): user name and password;
// Basic credentials become an Authorization header when the request is sent.
namespace BestHTTP.Authentication
{
	public enum AuthenticationTypes { Basic }

	public class Credentials
	{
		public Credentials(AuthenticationTypes type, string userName, string password)
		{
			Type = type;
			UserName = userName;
			Password = password;
		}

		public AuthenticationTypes Type { get; private set; }
		public string UserName { get; private set; }
		public string Password { get; private set; }
	}
}
