using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.String
{
    /// <summary>
    /// The value as text; a value that is not set shows as an empty text.
    /// </summary>
    public class StringEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
