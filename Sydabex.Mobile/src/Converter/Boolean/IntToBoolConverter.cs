/*
 * Reads a bound int as a flag. It works one way only, since ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Boolean
{
    /// <summary>
    /// True for any number but 0.
    /// </summary>
    public class IntToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed int matches, so a long, a double or null gives false even when
            // non-zero.
            return value is int number && number != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
