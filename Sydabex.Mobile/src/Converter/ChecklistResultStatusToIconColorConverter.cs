/*
 * Picks the colour of a checklist result glyph from the pass and fail colours of
 * MeasurementBatchResultToColorConverter, so checklist and batch results look alike. It works one
 * way only.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Colour of the checklist result glyph, as for a batch result.
    /// </summary>
    public class ChecklistResultStatusToIconColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The switch matches only boxed ChecklistResultStatus values.
            switch (value)
            {
                case ChecklistResultStatus.Pass:
                    return MeasurementBatchResultToColorConverter.PassedColor;
                case ChecklistResultStatus.Fail:
                    return MeasurementBatchResultToColorConverter.FailedColor;
                default:
                    // Null, not set or any other value gives Transparent. This pairs with the
                    // empty glyph that ChecklistResultStatusToFATextConverter shows for the same
                    // cases.
                    return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
