/*
 * Looks up a localized string by key; the culture is optional and defaults to null.
 */
using System.Globalization;

namespace Sydabex.Services.Services.Globalization.Interfaces
{
    public interface IGlobalizationService
    {
        string GetString(string key, CultureInfo cultureInfo = null);
    }
}
