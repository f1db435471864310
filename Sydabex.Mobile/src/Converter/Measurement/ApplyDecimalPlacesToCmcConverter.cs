using System;
using System.Globalization;
using Sydabex.Core.Lib.Utils;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// A CMC value rounded to the decimal places given as parameter; as stored without them.
    /// </summary>
    public class ApplyDecimalPlacesToCmcConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var decimalPlaces = int.TryParse(parameter?.ToString(), out var places) ? places : (int?)null;

            return (value as double?).ApplyDecimalPlacesToExpectedValue(decimalPlaces);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
