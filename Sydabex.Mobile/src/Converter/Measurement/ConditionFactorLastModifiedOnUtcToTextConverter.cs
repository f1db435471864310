/*
 * Turns a stored UTC timestamp into local time, formatted with the binding culture's short date
 * and time pattern. A null value, or anything that is not a DateTime, gives the shared
 * not-available text instead.
 */
using System;
using System.Globalization;
using Sydabex.Localization.Properties;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// When a condition factor was last changed, in local time; "NA" when never.
    /// </summary>
    public class ConditionFactorLastModifiedOnUtcToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // SpecifyKind marks the value as UTC without shifting it, so ToLocalTime still
            // converts a value whose kind came back Unspecified.
            return value is System.DateTime lastModifiedOnUtc
                ? System.DateTime.SpecifyKind(lastModifiedOnUtc, DateTimeKind.Utc).ToLocalTime().ToString("g", culture)
                : Resources.Common_NA;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
