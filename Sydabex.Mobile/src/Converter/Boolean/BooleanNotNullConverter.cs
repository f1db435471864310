/*
 * Gives a bool from a null check alone. It works one way only: ConvertBack throws, so a two-way
 * binding fails on write-back.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Boolean
{
    /// <summary>
    /// True when the value is set.
    /// </summary>
    public class BooleanNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty string, 0 or false is still set, so each gives true.
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
