using System;
using System.Globalization;
using Sydabex.Mobile.LocalResources;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.DateTime
{
    /// <summary>
    /// A date as short date text. With the parameter "true" a date that is not set shows as N/A, otherwise as an empty text.
    /// </summary>
    public class DateTimeToShortTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is System.DateTime date)
            {
                return date.ToString("d", culture);
            }

            return string.Equals(parameter?.ToString(), "true", StringComparison.OrdinalIgnoreCase) ? AppResource.Common_NA : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
