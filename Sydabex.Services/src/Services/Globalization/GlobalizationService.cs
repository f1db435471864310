using System.Globalization;
using Sydabex.Localization.Properties;
using Sydabex.Services.Services.Globalization.Interfaces;

namespace Sydabex.Services.Services.Globalization
{
    /// <summary>
    /// Looks up localized strings by key in the app's resources.
    /// </summary>
    internal sealed class GlobalizationService : IGlobalizationService
    {
        public string GetString(string key, CultureInfo cultureInfo = null)
        {
            return Resources.ResourceManager.GetString(key, cultureInfo ?? Resources.Culture);
        }
    }
}
