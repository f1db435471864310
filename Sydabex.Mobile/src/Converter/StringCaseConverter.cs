/*
 * Upper-cases a string using the casing rules of the binding culture; null and non-strings give
 * null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Upper-cases a text (headers of the popups).
    /// </summary>
    public class StringCaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The culture-aware overload applies the binding culture's casing rules rather than
            // the invariant culture's.
            return (value as string)?.ToUpper(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
