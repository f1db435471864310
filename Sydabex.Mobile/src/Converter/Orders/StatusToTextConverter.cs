/*
 * Builds the text of a status change from two bound names. The previous name comes first and the
 * selected name follows after an arrow.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Orders
{
    /// <summary>
    /// A status change as text, previous status then selected status. Values: PreviousStatusName,
    /// SelectedStatusName.
    /// </summary>
    public class StatusToTextConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Each index is checked first, so a null array or too few values give null instead of
            // throwing. Non-string values also become null.
            var previousStatusName = values != null && values.Length > 0 ? values[0] as string : null;
            var selectedStatusName = values != null && values.Length > 1 ? values[1] as string : null;

            // Example: "Open" and "Closed" give "Open → Closed", and null with "Closed" gives
            // "Closed". "Open" with null gives "Open → " with nothing after the arrow.
            return string.IsNullOrWhiteSpace(previousStatusName)
                ? selectedStatusName ?? string.Empty
                : $"{previousStatusName} → {selectedStatusName}";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
