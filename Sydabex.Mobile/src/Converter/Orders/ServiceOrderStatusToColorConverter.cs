/*
 * Picks a colour for a service order status. Finished statuses reuse the batch converter's passed
 * colour, so completed orders match passed batches.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Xamarin.Forms;

namespace Sydabex.Mobile.Converter.Orders
{
    /// <summary>
    /// Colour of a service order status: green once completed, grey when closed, blue otherwise.
    /// </summary>
    public class ServiceOrderStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or a value of another type goes to default.
            switch (value)
            {
                // Completion and the later invoicing and payment steps all share one colour.
                case ServiceOrderStatus.Completed:
                case ServiceOrderStatus.ReadyForInvoice:
                case ServiceOrderStatus.InvoiceCompleted:
                case ServiceOrderStatus.PaymentCompleted:
                    return MeasurementBatchResultToColorConverter.PassedColor;
                case ServiceOrderStatus.Closed:
                    return Color.Gray;
                // Every status not listed, and null, gets this fixed colour, which is built anew
                // on each call.
                default:
                    return Color.FromHex("#337ab7");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Display only: converting back throws.
            throw new NotSupportedException();
        }
    }
}
