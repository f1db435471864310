using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.DateTime
{
    /// <summary>
    /// Red for a next service date (the first value) that has passed, otherwise the default colour.
    /// </summary>
    public class DateTimesToColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Length > 0 && values[0] is System.DateTime nextServiceDate && nextServiceDate < System.DateTime.Now
                ? Color.Red
                : Color.Default;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
