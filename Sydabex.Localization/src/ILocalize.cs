/*
 * Declares a contract for reading the current culture and setting a new one.
 */
using System.Globalization;

namespace Sydabex.Localization
{
	public interface ILocalize
    {
		CultureInfo GetCurrentCultureInfo();
        void SetLocale(CultureInfo ci);
    }
}
