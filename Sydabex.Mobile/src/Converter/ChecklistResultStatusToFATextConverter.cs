using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter
{
    /// <summary>
    /// Checklist result glyph: a check for passed, a cross for failed, nothing while not set.
    /// </summary>
    public class ChecklistResultStatusToFATextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case ChecklistResultStatus.Pass:
                    return "\uf058";
                case ChecklistResultStatus.Fail:
                    return "\uf057";
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
