using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Boolean
{
    /// <summary>
    /// A column of parameter stars while the value is true, collapsed to nothing while false.
    /// </summary>
    public class BoolToGridColumnWidthStarConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stars = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            return value is bool shown && shown ? new GridLength(stars, GridUnitType.Star) : new GridLength(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
