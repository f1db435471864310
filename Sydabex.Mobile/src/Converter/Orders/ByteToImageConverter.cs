/*
 * Builds an image source from raw bytes. Null, non-byte-array values and empty arrays give no
 * image.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Orders
{
    /// <summary>
    /// An image from its bytes; no image while there are none.
    /// </summary>
    public class ByteToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The lambda creates a new MemoryStream over the same array on every call, so each
            // load reads the image from its start.
            return value is byte[] bytes && bytes.Length > 0
                ? ImageSource.FromStream(() => new MemoryStream(bytes))
                : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
