using System;
using System.Globalization;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Styles
{
    /// <summary>
    /// Background of a batch entry in the navigation panel: highlighted while it is selected.
    /// </summary>
    public class MeasurementBatchSelectionToColorConverter : IValueConverter
    {
        public static readonly Color SelectedColor = Color.FromHex("#1a5a7a");

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool selected && selected ? SelectedColor : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
