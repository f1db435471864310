using System;
using System.Globalization;
using Sydabex.Core.Utils;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Orders
{
    /// <summary>
    /// Discount of a part or labor line: the amount in the order's currency and the percentage it
    /// comes from. Values: DiscountPrice, TotalDiscount, CurrencyId.
    /// </summary>
    public class DiscountConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 3 || !(values[0] is decimal discountPrice) || !(values[1] is decimal totalDiscount)
                || !(values[2] is int currencyId))
            {
                return string.Empty;
            }

            return $"{CurrencyUtil.CurrencyLocalize(discountPrice, currencyId)} ({totalDiscount:0.##}%)";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
