/*
 * CertificationCapability ties a certification to a technique and a parameter by id, with an
 * optional numeric range and three free-text Cmc fields.
 */
namespace MeasurementCommon.Domain.Models.Certification
{
    using Sydabex.Core.Entities;

    public class CertificationCapability : BaseMeasurementCommonEntity<int>
    {
        public int CertificationId { get; set; }
        public int TechniqueId { get; set; }
        public int ParameterId { get; set; }
        /// <summary>
        /// Either bound may be null. IsRangeEndInclusive is a single flag stored beside them, and
        /// nothing here checks that RangeMin is at most RangeMax.
        /// </summary>
        public double? RangeMin { get; set; }
        public double? RangeMax { get; set; }
        public bool IsRangeEndInclusive { get; set; }
        public string CmcExpression { get; set; }
        public string CmcClarification { get; set; }
        public string CmcComment { get; set; }
    }
}
