/*
 * Shows a service order status as its enum member name, without localisation; null stays null.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Orders
{
    /// <summary>
    /// Text of a service order status.
    /// </summary>
    public class ServiceOrderStatusToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An enum value with no named member prints as its number.
            return value?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
