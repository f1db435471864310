using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Result glyph on a batch: a check for passed, a cross for failed, a wrench for adjusted;
    /// nothing while the batch has no result.
    /// </summary>
    public class MeasurementBatchResultToFATextConverter : IValueConverter
    {
        private static readonly MeasurementBatchResultToColorConverter ResultColor = new MeasurementBatchResultToColorConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = (Color)ResultColor.Convert(value, typeof(Color), null, culture);
            if (color == MeasurementBatchResultToColorConverter.PassedColor)
            {
                return "\uf058";
            }
            if (color == MeasurementBatchResultToColorConverter.FailedColor)
            {
                return "\uf057";
            }
            return color == MeasurementBatchResultToColorConverter.AdjustedColor ? "\uf0ad" : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
