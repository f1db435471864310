using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Specification
{
    /// <summary>
    /// The unit of a point's precision from its precision type and unit of measure: "%" for
    /// percent, the unit of measure for an absolute or tool-unit precision, empty without a type.
    /// </summary>
    public class PrecisionTypeToStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            switch (values?.Length > 0 ? values[0] : null)
            {
                case PrecisionType.Percent:
                    return "%";
                case PrecisionType.Absolute:
                case PrecisionType.ToolUnit:
                    return values.Length > 1 ? values[1] as string ?? string.Empty : string.Empty;
                default:
                    return string.Empty;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
