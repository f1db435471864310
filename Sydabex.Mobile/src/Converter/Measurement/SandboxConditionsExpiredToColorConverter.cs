/*
 * Maps an expired flag to a warning colour, returning Color.Default for false, null or any
 * non-boolean value.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// Red for expired (danger) conditions.
    /// </summary>
    public class SandboxConditionsExpiredToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool expired && expired ? Color.Red : Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
