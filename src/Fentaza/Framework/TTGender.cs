/*
 * Lowercase string constants for the two gender values.
 */
namespace Fentaza.Framework
{
	public sealed class TTGender  {
		public const string MALE = "male";
		public const string FEMALE = "female";
	}
}
