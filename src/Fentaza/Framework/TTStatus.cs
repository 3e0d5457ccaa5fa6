/*
 * Four lowercase status strings held as constants in a sealed class.
 */
namespace Fentaza.Framework
{
	public sealed class TTStatus  {
		public const string ACTIVE = "active";
		public const string INACTIVE = "inactive";
		public const string SUSPENDED = "suspended";
		public const string DISABLED = "disabled";
	}
}
