/*
 * Event pairing a service order id with a free-text log message; both are read-only after
 * construction.
 */
namespace Sydabex.Services.Events.Orders
{
    internal sealed class UpdateOrderLogEvent
    {
        public UpdateOrderLogEvent(int serviceOrderId, string message)
        {
            Message = message;
            ServiceOrderId = serviceOrderId;
        }

        public string Message { get; }

        public int ServiceOrderId { get; }
    }
}
