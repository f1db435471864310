/*
 * One tolerance entry under a specification, keyed by accuracy class and positioned by
 * EvaluationOrder. It carries the same Tolerance value object and the same precision, maximum and
 * minimum formula strings as Specification.
 */
namespace MeasurementCommon.Domain.Models.Standards
{
    using Sydabex.Core.Lib.ValueObjects;

    public class SpecificationTolerance : BaseMeasurementCommonEntity<int>
    {
        public string AccuracyClass { get; set; }
        public int EvaluationOrder { get; set; }
        public Tolerance Tolerance { get; set; }
        public string PrecisionFormula { get; set; }
        public string MaximumFormula { get; set; }
        public string MinimumFormula { get; set; }

        public int SpecificationId { get; set; }

        public virtual Specification Specification { get; set; }
    }
}
