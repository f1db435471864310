namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// Price of an option price for assets with a service tag; null when unset.
    /// </summary>
    public class TaggedAssetServiceTypeResponse : BaseResponse
    {
        public int TaggedAssetId { get; set; }
        public int ServiceOptionPriceId { get; set; }
        public decimal? Price { get; set; }
        public bool? IsHourly { get; set; }
    }
}
