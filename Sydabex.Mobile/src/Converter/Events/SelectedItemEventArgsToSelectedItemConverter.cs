/*
 * Unwraps the item from a list's selection or tap event args, so a command receives the item
 * itself. It works one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Events
{
    /// <summary>
    /// The item of a list's selection or tap event.
    /// </summary>
    public class SelectedItemEventArgsToSelectedItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case SelectedItemChangedEventArgs selected:
                    return selected.SelectedItem;
                case ItemTappedEventArgs tapped:
                    return tapped.Item;
                default:
                    // Any other value passes through unchanged, such as an item already unwrapped
                    // or null. ListViewItemTappedConverter instead gives null for such values.
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
