using System;
using System.Globalization;
using Sydabex.Core.Utils;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// An amount of a part or charge in the order's currency; a negative amount keeps its sign in
    /// the currency's format. Values: CurrencyId, amount.
    /// </summary>
    public class PartNegativePriceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || !(values[0] is int currencyId) || !(values[1] is decimal amount))
            {
                return string.Empty;
            }

            return CurrencyUtil.CurrencyLocalize(amount, currencyId);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
