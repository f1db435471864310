/*
 * Formats currency amounts and finds currency symbols. CurrencyLocalize casts the currency id to
 * CurrencyType, maps it to a culture name through CurrencyCulture, and formats the amount with the
 * "c" format specifier in that culture. GetCurrencySymbol searches every specific culture's region
 * for a matching ISO currency code and, when none matches, falls back to the current region's
 * symbol.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Core.Utils
{
    public static class CurrencyUtil
    {
        public static string CurrencyCulture(this CurrencyType currency)
        {
            // Seven currencies are supported; any other value, including an id cast from an
            // unknown integer, throws InvalidEnumArgumentException.
            switch (currency)
            {
                case CurrencyType.USD:
                    return Constants.SydabexDefaultCultureName;
                case CurrencyType.EUR:
                    return "de-DE";
                case CurrencyType.GBP:
                    return "en-GB";
                case CurrencyType.CAD:
                    return "en-CA";
                case CurrencyType.MXN:
                    return "es-MX";
                case CurrencyType.AUD:
                    return "en-AU";
                case CurrencyType.NZD:
                    return "en-NZ";
                default:
                    throw new InvalidEnumArgumentException(currency.ToString());
            }
        }

        public static string CurrencyLocalize(this decimal? value, int currencyId)
        {
            if (!value.HasValue)
            {
                return string.Empty;
            }

            // The culture sets the symbol, separators and decimal places; for example, an id for
            // EUR formats the amount with de-DE rules, which place the symbol after the number.
            return string.Format(CultureInfo.GetCultureInfo(((CurrencyType)currencyId).CurrencyCulture()), "{0:c}", value);
        }

        public static string GetCurrencySymbol(string ISOCurrencySymbol)
        {
            if (ISOCurrencySymbol.IsNullOrWhiteSpace())
            {
                // When the code is blank, the current culture's three-letter ISO language name is
                // used in its place.
                ISOCurrencySymbol = CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
            }

            // Every non-neutral culture is tried, so the first region whose ISO currency code
            // matches supplies the symbol; for example, "GBP" gives "£".
            var regionCurrency = CultureInfo.GetCultures(CultureTypes.AllCultures)
                                 .Where(c => !c.IsNeutralCulture)
                                 .Select(culture =>
                                 {
                                     try
                                     {
                                         return new RegionInfo(culture.Name);
                                     }
                                     catch
                                     {
                                         // A culture name that RegionInfo rejects becomes null and
                                         // is filtered out, so one bad culture does not stop the
                                         // scan.
                                         return null;
                                     }
                                 })
                                 .Where(ri => ri != null && ri.ISOCurrencySymbol == ISOCurrencySymbol)
                                 .Select(ri => ri.CurrencySymbol)
                                 .FirstOrDefault();

            // An empty symbol is treated the same as no match.
            if (regionCurrency.IsNullOrWhiteSpace())
                return RegionInfo.CurrentRegion.CurrencySymbol;
            return regionCurrency;
        }
    }
}
