using System;
using System.Globalization;
using Sydabex.Core.Utils;
using Sydabex.Localization.Properties;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Orders
{
    /// <summary>
    /// Price of a part or labor line in the order's currency; an hourly price gets the per-hour
    /// suffix. Values: Price, IsHourlyPricing, CurrencyId.
    /// </summary>
    public class HourlyPricingConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 3 || !(values[0] is decimal price) || !(values[2] is int currencyId))
            {
                return string.Empty;
            }

            var isHourlyPricing = values[1] is bool hourly && hourly;

            return isHourlyPricing
                ? CurrencyUtil.CurrencyLocalize(price, currencyId) + Resources.Common_SlashHour
                : CurrencyUtil.CurrencyLocalize(price, currencyId);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
