using System;
using System.Globalization;
using Sydabex.Authorization.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// True once the authorization type is known and asks for a password, which is when the
    /// login page shows the Login button. Single sign-on (Online) signs in by itself.
    /// </summary>
    public class AuthTypeToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is AuthorizationType authorizationType
                   && authorizationType != AuthorizationType.NotSet
                   && authorizationType != AuthorizationType.Online;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
