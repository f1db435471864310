using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.LocalResources;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Title of a measurement batch in the navigation panel: As Found, As Left, or the type's name.
    /// </summary>
    public class MeasurementBatchTypeToTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case MeasurementBatchType.AsFound:
                    return AppResource.Sydabex_Measurement_AsFound;
                case MeasurementBatchType.AsLeft:
                    return AppResource.Sydabex_Measurement_AsLeft;
                default:
                    return value?.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
