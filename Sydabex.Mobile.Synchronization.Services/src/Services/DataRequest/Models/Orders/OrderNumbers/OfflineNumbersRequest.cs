/*
 * Carries one settable count, OrderNumbersLeft, for offline number requests.
 */
namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models.Orders.OrderNumbers
{
    public sealed class OfflineNumbersRequest
    {
        public int OrderNumbersLeft { get; set; }
    }
}
