using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.LocalResources;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.ResultStatus
{
    /// <summary>
    /// Text of a service result; a result that is not set shows as N/A.
    /// </summary>
    public class ServiceResultStatusToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null || Equals(value, ServiceResultStatus.None) ? AppResource.Common_NA : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
