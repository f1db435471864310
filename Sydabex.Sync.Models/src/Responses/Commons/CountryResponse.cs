/*
 * Holds a country name with its two-letter and three-letter ISO codes.
 */
namespace Sydabex.Sync.Models.Responses.Commons
{
    public sealed class CountryResponse : BaseResponse
    {
        public string Name { get; set; }
        public string TwoLetterIsoCode { get; set; }
        public string ThreeLetterIsoCode { get; set; }
    }
}
