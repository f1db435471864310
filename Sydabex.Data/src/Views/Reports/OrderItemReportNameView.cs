/*
 * Single-column row holding a report file name for an order item.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Reports
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class OrderItemReportNameView
    {
        public string FileName { get; set; }
    }
}
