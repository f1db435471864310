using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Specification
{
    /// <summary>
    /// Whether the specification of a point may be edited: not for a point imported from
    /// MetConnect.
    /// </summary>
    public class MeasurementPointTypeToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is MeasurementPointType.MetConnect);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
