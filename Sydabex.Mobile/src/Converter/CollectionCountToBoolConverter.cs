using System;
using System.Globalization;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// True when the collection's count matches the parameter: 0 asks for an empty (or missing) collection, any other number for at least that many items.
    /// </summary>
    public class CollectionCountToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var count = (value as IEnumerable)?.Cast<object>().Count() ?? 0;
            var expected = System.Convert.ToInt32(parameter, CultureInfo.InvariantCulture);
            return expected == 0 ? count == 0 : count >= expected;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
