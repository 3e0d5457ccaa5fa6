/*
 * Five lowercase match status strings, held as constants in a sealed class.
 */
namespace Fentaza.Framework
{
	public sealed class TTMatchStatus  {
		public const string CREATED = "created";
		public const string PENDING = "pending";
		public const string ENDED = "ended";
		public const string VIEWED = "viewed";
		public const string CANCELLED = "cancelled";
	}
}
