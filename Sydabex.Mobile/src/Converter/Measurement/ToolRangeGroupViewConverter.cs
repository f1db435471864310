/*
 * Flattens a collection of tool-range view models into one multi-line label text made of their
 * range titles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sydabex.Data.Views.Measurements;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// The titles of a combined group's tool ranges, one per line.
    /// </summary>
    public class ToolRangeGroupViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other value type gives null, and an empty collection gives an empty string. A
            // null title becomes an empty line, because string.Join treats null as empty.
            return value is IEnumerable<ToolRangeViewModel> ranges
                ? string.Join(Environment.NewLine, ranges.Select(item => item.RangeTitle))
                : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
