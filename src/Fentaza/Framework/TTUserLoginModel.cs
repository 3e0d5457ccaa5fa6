/*
 * Holds the username and password entered for a platform login.
 */
namespace Fentaza.Framework
{
	public class TTUserLoginModel
	{
		public TTUserLoginModel ()
		{
		}

		public string Username {
			get;
			set;
		}

		public string Password {
			get;
			set;
		}
	}
}
