/*
 * Tests the text form of any bound value. It works one way only, since ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Boolean
{
    /// <summary>
    /// True when the text is neither null nor blank.
    /// </summary>
    public class BooleanStringNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string goes through ToString, so the number 0 gives true;
            // null, empty or spaces-only text gives false.
            return !string.IsNullOrWhiteSpace(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
