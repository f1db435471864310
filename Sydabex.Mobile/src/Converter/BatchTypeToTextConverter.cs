using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// FontAwesome glyph of a measurement batch in the navigation panel: a magnifier for As Found,
    /// a check for As Left and a gauge for any other batch.
    /// </summary>
    public class BatchTypeToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case MeasurementBatchType.AsFound:
                    return "\uf002";
                case MeasurementBatchType.AsLeft:
                    return "\uf00c";
                default:
                    return "\uf0e4";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
