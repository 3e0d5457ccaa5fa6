/*
 * Seven lowercase request status strings: the five in TTMatchStatus with identical text, plus
 * accepted and denied.
 */
namespace Fentaza.Framework
{
	public sealed class TTRequestStatus  {
		public const string PENDING = "pending";
		public const string ENDED = "ended";
		public const string VIEWED = "viewed";
		public const string CANCELLED = "cancelled";

		public const string CREATED = "created";
		public const string ACCEPTED = "accepted";
		public const string DENIED = "denied";
	}
}
