using System;
using System.Globalization;
using Sydabex.Core.Lib.Utils;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// Red when the condition factor is expired (never changed, or too long ago).
    /// </summary>
    public class ConditionFactorLastModifiedOnUtcToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return MeasurementUtil.IsConditionExpired(value as System.DateTime?) ? Color.Red : Color.Default;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
