using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// The valid range of a condition factor from its minimum and maximum, "min - max"; empty
    /// without bounds.
    /// </summary>
    public class ConditionFactorRangeToTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 2 || values.All(item => item == null))
            {
                return string.Empty;
            }

            return $"{(values[0] as IFormattable)?.ToString(null, culture)} - {(values[1] as IFormattable)?.ToString(null, culture)}";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
