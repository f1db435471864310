/*
 * Defines one measurable specification within a standard for a parameter. It stores range bounds
 * and formulas, tolerance and precision settings, resolution, and either one Tolerance value
 * object or a list of tolerances per accuracy class. The constructor sets Tolerance to a default
 * so a new instance never starts with it null. Ordering comes from DisplayOrder, and concurrency
 * data is held in DataVersion.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Entities.Commons;
using System.Collections.Generic;

namespace Sydabex.Entities.Standards
{
    public class Specification : BaseEntity
    {
        /// <summary>
        /// Each range bound is kept three ways, as a nullable decimal, a string and a formula.
        /// Nothing here keeps the three consistent.
        /// </summary>
        public decimal? RangeMin { get; set; }

        public string RangeMinString { get; set; }

        public string RangeMinFormula { get; set; }

        public decimal? RangeMax { get; set; }

        public string RangeMaxString { get; set; }

        public string RangeMaxFormula { get; set; }

        public ToleranceType ToleranceType { get; set; }

        public PrecisionType PrecisionType { get; set; }

        public bool IsRangeEndInclusive { get; set; }

        public SpecificationMode SpecificationMode { get; set; }

        public ToleranceMode ToleranceMode { get; set; }

        public ToleranceUnit ToleranceUnit { get; set; }

        public string MinimumFormula { get; set; }

        public string MaximumFormula { get; set; }

        public string PrecisionFormula { get; set; }

        public decimal? Resolution { get; set; }

        public string ResolutionFormula { get; set; }

        /// <summary>
        /// Non-nullable, unlike Resolution, so it reads as 0 when unset.
        /// </summary>
        public decimal ResolutionCount { get; set; }

        public string FunctionName { get; set; }

        public bool IsMultiTolerance { get; set; }
        /// <summary>
        /// Single tolerance value object. The constructor seeds it, but a later assignment can
        /// still replace it or set it to null.
        /// </summary>
        public Tolerance Tolerance { get; set; }

        public int ParameterId { get; set; }
        public int StandardId { get; set; }
        public string SpecificationName { get; set; }
        public int DisplayOrder { get; set; }
        public bool AsPercentOfRange { get; set; }
        /// <summary>
        /// Raw row-version bytes. Unlike AssetServiceSchedule, this class does not declare
        /// IDataVersion.
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Holds one tolerance per accuracy class, linked back through
        /// SpecificationTolerance.SpecificationId.
        /// </summary>
        public virtual ICollection<SpecificationTolerance> SpecificationTolerances { get; set; }

        public Specification()
        {
            // Runs before any object initializer, so values set in an initializer replace this
            // default.
            Tolerance = Tolerance.CreateDefault();
        }

        // Navigation properties
        public virtual Parameter Parameter { get; set; }
        public virtual Standard Standard { get; set; }
    }

}
