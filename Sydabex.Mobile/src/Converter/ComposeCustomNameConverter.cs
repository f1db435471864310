using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Joins the values that are set, in the order of the bindings, with " - ".
    /// </summary>
    public class ComposeCustomNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Join(" - ", values.Select(v => v?.ToString()).Where(v => !string.IsNullOrWhiteSpace(v)));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
