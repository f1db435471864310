using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// An automation id from the converter parameter and the bound values, joined with "|" in
    /// the order of the bindings, e.g. "PrecisionTypeSwitch|Pressure|50 psi".
    /// </summary>
    public class AutomationIdConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Join("|", new[] { parameter }.Concat(values ?? new object[0]).Select(value => value?.ToString()));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
