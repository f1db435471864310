using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Styles
{
    /// <summary>
    /// A colour stored as text (for example a measurement set's "#1565C0"); none without one.
    /// </summary>
    public class StringToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string color && !string.IsNullOrWhiteSpace(color) ? Color.FromHex(color) : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
