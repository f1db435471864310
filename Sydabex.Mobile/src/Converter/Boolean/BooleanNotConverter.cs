/*
 * Negates a bool in both directions, so a two-way binding writes the inverse back.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Boolean
{
    public class BooleanNotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a non-bool counts as false, so it gives true.
            return !(value is bool boolean && boolean);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool boolean && boolean);
        }
    }
}
