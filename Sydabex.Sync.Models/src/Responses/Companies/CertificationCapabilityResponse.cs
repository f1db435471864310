/*
 * Describes one capability row of a certification, tying a technique and parameter to an optional
 * range, gain, offset and CMC text.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class CertificationCapabilityResponse : BaseResponse
    {
        public int CertificationId { get; set; }
        public int TechniqueId { get; set; }
        public int ParameterId { get; set; }
        /// <summary>
        /// Nothing here requires RangeMin to be at most RangeMax.
        /// </summary>
        public double? RangeMin { get; set; }
        public double? RangeMax { get; set; }
        public bool IsRangeEndInclusive { get; set; }
        public double? Gain { get; set; }
        public double? Offset { get; set; }
        public string CmcExpression { get; set; }
        public string CmcClarification { get; set; }
        public string CmcComment { get; set; }
    }
}
