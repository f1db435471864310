/*
 * Holds a state name and abbreviation under one country id.
 */
namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class StateResponse : BaseResponse
    {
        public int CountryId { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
    }
}
