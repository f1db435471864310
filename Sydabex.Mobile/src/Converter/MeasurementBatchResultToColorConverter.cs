/*
 * Maps each measurement batch result to one of three status colours, or to Transparent. The three
 * colours are public fields, so other converters can return the same values and compare against
 * them.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Green for a passed batch, red for a failed one, orange for an adjusted or repaired one;
    /// a batch without a result is transparent.
    /// </summary>
    public class MeasurementBatchResultToColorConverter : IValueConverter
    {
        /// <summary>
        /// Changing one of these three colours also recolours every status in other converters that
        /// returns it.
        /// </summary>
        public static readonly Color PassedColor = Color.FromHex("#5cb85c");
        public static readonly Color FailedColor = Color.FromHex("#d9534f");
        public static readonly Color AdjustedColor = Color.FromHex("#f0ad4e");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The switch matches the boxed value against each enum member, so null or a value of
            // another type falls to default.
            switch (value)
            {
                // Manual and limited passes share the plain pass colour.
                case MeasurementBatchResult.Pass:
                case MeasurementBatchResult.ManualPassed:
                case MeasurementBatchResult.ManualPassing:
                case MeasurementBatchResult.PassLimited:
                    return PassedColor;
                // Every failing variant gets the failed colour, whether in tolerance or not.
                case MeasurementBatchResult.Fail:
                case MeasurementBatchResult.FailAndInTolerance:
                case MeasurementBatchResult.FailAndOutOfTolerance:
                case MeasurementBatchResult.FailAndSignificantOOTFailure:
                case MeasurementBatchResult.FailLimited:
                    return FailedColor;
                // FailAndAdjusted and Repaired land in this group, not in the failed one.
                case MeasurementBatchResult.Adjusted:
                case MeasurementBatchResult.AdjustedWithUnknownCertificate:
                case MeasurementBatchResult.AdjustedWithRefStandardPastDue:
                case MeasurementBatchResult.FailAndAdjusted:
                case MeasurementBatchResult.Repaired:
                case MeasurementBatchResult.AdjustedInSpecs:
                case MeasurementBatchResult.AdjustedOutOfSpecs:
                    return AdjustedColor;
                // Null, and any result not listed above, stays transparent, so no colour shows.
                default:
                    return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
