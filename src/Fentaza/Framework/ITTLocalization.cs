/*
 * Declares a lookup from a TTLocalizationKey to a string.
 */
namespace Fentaza.Framework
{
	public interface ITTLocalization
	{
		string GetString(TTLocalizationKey key);
	}
}
