/*
 * Lowercase string constants for the three survey question kinds.
 */
namespace Fentaza.Framework
{
	public class TTSurveyQuestionType {
		public const string Text = "text";
		public const string Dropdown = "dropdown";
		public const string Checkbox = "checkbox";
	}
}
