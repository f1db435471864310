/*
 * Tests a bound collection for items. It works one way only, since ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Boolean
{
    /// <summary>
    /// True when the collection holds at least one item.
    /// </summary>
    public class CountToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any IEnumerable counts, a string included, and Any stops at the first item instead
            // of counting them all. Null or a non-collection gives false.
            return value is IEnumerable items && items.Cast<object>().Any();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
