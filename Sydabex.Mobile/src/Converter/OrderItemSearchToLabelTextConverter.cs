using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// The order number and the item identification being searched, joined with " / "; a part that is not set is left out.
    /// </summary>
    public class OrderItemSearchToLabelTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Join(" / ", values.Select(v => v?.ToString()).Where(v => !string.IsNullOrWhiteSpace(v)));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
