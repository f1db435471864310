/*
 * Pairs a prior status id with the status id that follows it.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class PriorNextServiceOrderItemStatusResponse : BaseResponse
    {
        public int PriorStatusId { get; set; }
        public int NextAfterPriorStatusId { get; set; }
    }
}
