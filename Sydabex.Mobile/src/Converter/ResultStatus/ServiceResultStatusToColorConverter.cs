/*
 * Picks a colour for a service result by reusing the three status colours of the batch-result
 * converter, so service results look like batches.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.ResultStatus
{
    /// <summary>
    /// Colour of a service result: green passed, red failed, orange adjusted, grey otherwise.
    /// </summary>
    public class ServiceResultStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a value of another type falls to default.
            switch (value)
            {
                case ServiceResultStatus.Pass:
                    return MeasurementBatchResultToColorConverter.PassedColor;
                // FailSignificant has no shade of its own; it shares the plain failed colour.
                case ServiceResultStatus.Fail:
                case ServiceResultStatus.FailSignificant:
                    return MeasurementBatchResultToColorConverter.FailedColor;
                case ServiceResultStatus.Adjusted:
                    return MeasurementBatchResultToColorConverter.AdjustedColor;
                // Any other member, including None, and null end here.
                default:
                    return Color.Gray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
