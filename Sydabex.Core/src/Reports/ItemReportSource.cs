/*
 * Holds a report byte array together with a ServiceOrderItemId; both are set only in the
 * constructor and exposed through get-only properties.
 */
namespace Sydabex.Core.Reports
{
    public sealed class ItemReportSource
    {
        public ItemReportSource(byte[] report, int serviceOrderItemId)
        {
            Report = report;
            ServiceOrderItemId = serviceOrderItemId;
        }

        public byte[] Report { get; }
        public int ServiceOrderItemId { get; }
    }
}
