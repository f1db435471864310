using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Boolean
{
    /// <summary>
    /// True when every bound value is true. A value that is not a bool, as from a binding whose
    /// path does not resolve, does not count, as a single binding leaves IsEnabled at true then.
    /// </summary>
    public class BoolMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values == null || values.All(value => !(value is bool boolean) || boolean);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
