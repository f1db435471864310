namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// A service tag name of the company.
    /// </summary>
    public class TaggedAssetResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public string Name { get; set; }
    }
}
