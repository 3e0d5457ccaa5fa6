/*
 * A plain holder for a country's name and code, filled through setters.
 */
namespace Fentaza.Framework
{
	public class TTCountry
	{
		public TTCountry ()
		{
		}

		public string Name {
			get;
			set;
		}

		public string Code {
			get;
			set;
		}
	}
}
