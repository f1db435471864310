using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.DateTime
{
    /// <summary>
    /// Time spent, kept in minutes, shown as hours with up to two decimals (90 gives 1.5).
    /// </summary>
    public class TimeSpentInMinutesToHoursConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var minutes = System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            return (minutes / 60m).ToString("0.##", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
