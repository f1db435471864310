using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.DateTime
{
    /// <summary>
    /// The local time of day of a date as short time text; a UTC date is turned to local time first.
    /// </summary>
    public class DateTimeToLocalTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is System.DateTime date)
            {
                var localDate = date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date;
                return localDate.ToString("t", culture);
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
