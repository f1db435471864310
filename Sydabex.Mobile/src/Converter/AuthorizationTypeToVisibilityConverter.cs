using System;
using System.Globalization;
using Sydabex.Authorization.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// True while the authorization type is not yet known, which is when the login page shows
    /// the Next button that looks it up.
    /// </summary>
    public class AuthorizationTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is AuthorizationType authorizationType && authorizationType == AuthorizationType.NotSet;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
