/*
 * Shows any value as text, with a dash as the placeholder when it is null or its text is empty or
 * whitespace.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.String
{
    /// <summary>
    /// The text, or a dash when it is blank.
    /// </summary>
    public class StringOrDashConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToString, rather than a string cast, lets numbers and other types display as well.
            var text = value?.ToString();
            return string.IsNullOrWhiteSpace(text) ? "-" : text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
