/*
 * Colours an order item's work status. It accepts either a WorkStatus value or its name as text,
 * and reuses the batch converter's colours for Completed, Delayed and Locked.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Colour of an order item's work status.
    /// </summary>
    public class WorkStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Text is parsed to the enum first, so "Completed" and WorkStatus.Completed get the
            // same colour. The parse is case-sensitive, and a numeric string such as "2" also
            // parses.
            if (value is string text && Enum.TryParse(text, out WorkStatus parsed))
            {
                value = parsed;
            }

            // Text that failed to parse, null and any other type fall to default.
            switch (value)
            {
                case WorkStatus.InProgress:
                    return Color.FromHex("#337ab7");
                case WorkStatus.Completed:
                    return MeasurementBatchResultToColorConverter.PassedColor;
                case WorkStatus.Delayed:
                    return MeasurementBatchResultToColorConverter.AdjustedColor;
                case WorkStatus.Locked:
                    return MeasurementBatchResultToColorConverter.FailedColor;
                default:
                    // Grey covers every member not listed and every unrecognised value.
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
