using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// A condition factor value with at most two decimal places; the parameter (e.g. "NA") when
    /// there is no value.
    /// </summary>
    public class ApplyDecimalPlacesToConditionFactorValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is decimal factorValue ? factorValue.ToString("0.##", culture) : parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
