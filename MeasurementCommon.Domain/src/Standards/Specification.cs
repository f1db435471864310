/*
 * Describes one specification of a standard for a parameter. Each end of the range can be given as
 * a decimal, a string or a formula, and a flag sets whether that end is included. It holds
 * tolerance, precision and resolution settings, a Tolerance value object with precision, maximum
 * and minimum formulas, and a collection of SpecificationTolerance rows, with IsMultiTolerance
 * flagging that case. DisplayOrder places it among the standard's specifications.
 */
namespace MeasurementCommon.Domain.Models.Standards
{
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.ValueObjects;
    using System.Collections.Generic;

    public class Specification : BaseMeasurementCommonEntity<int>
    {
        public decimal? RangeMin { get; set; }
        public string RangeMinString { get; set; }
        public string RangeMinFormula { get; set; }
        public decimal? RangeMax { get; set; }
        public string RangeMaxString { get; set; }
        public string RangeMaxFormula { get; set; }
        /// <summary>
        /// The two bound flags point in opposite directions: when both are false, the start counts
        /// as included and the end counts as excluded.
        /// </summary>
        public bool IsRangeStartExcluded { get; set; }
        public bool IsRangeEndInclusive { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public decimal? Resolution { get; set; }
        public string ResolutionFormula { get; set; }

        public SpecificationMode SpecificationMode { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }

        public int ParameterId { get; set; }
        public int StandardId { get; set; }
        public string SpecificationName { get; set; }
        public string FunctionName { get; set; }
        public bool AsPercentOfRange { get; set; }
        public bool IsMultiTolerance { get; set; }
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Tolerance is a value object; SpecificationTolerance repeats this same set of three
        /// formula strings next to it.
        /// </summary>
        public Tolerance Tolerance { get; set; }
        public string PrecisionFormula { get; set; }
        public string MaximumFormula { get; set; }
        public string MinimumFormula { get; set; }

        public virtual Parameter Parameter { get; set; }
        public virtual Standard Standard { get; set; }
        public virtual ICollection<SpecificationTolerance> SpecificationTolerances { get; set; }
    }
}
