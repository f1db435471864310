using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Styles
{
    /// <summary>
    /// Background of a navigation panel entry: highlighted when its page (the parameter) is the current one.
    /// </summary>
    public class MeasurementViewPageToSelectedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter) ? MeasurementBatchSelectionToColorConverter.SelectedColor : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
