/*
 * Shows a service plan name. The localised not-available text replaces null, empty or
 * whitespace-only names.
 */
using System;
using System.Globalization;
using Sydabex.Mobile.LocalResources;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// A service plan's name, or N/A when it has none.
    /// </summary>
    public class ServicePlanNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast turns any non-string into null, so such a value also shows N/A rather
            // than its ToString text.
            var name = value as string;
            return string.IsNullOrWhiteSpace(name) ? AppResource.Common_NA : name;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
