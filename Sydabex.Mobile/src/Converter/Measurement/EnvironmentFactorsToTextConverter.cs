using System;
using System.Globalization;
using Sydabex.Localization.Properties;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Measurement
{
    /// <summary>
    /// Name of an environment factor: the resource whose key is the parameter (a prefix such as
    /// "Sydabex_Environment_") followed by the factor, or the factor itself when there is none.
    /// </summary>
    public class EnvironmentFactorsToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            return Resources.ResourceManager.GetString($"{parameter}{value}", culture) ?? value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
