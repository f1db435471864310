/*
 * Describes a currency by three strings, none of them checked, so any may be null.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public class CurrencyResponse : BaseResponse
    {
        public string IsoSymbol { get; set; }
        public string Name { get; set; }
        public string Culture { get; set; }        
    }
}
