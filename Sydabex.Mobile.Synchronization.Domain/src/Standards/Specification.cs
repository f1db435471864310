namespace Sydabex.Mobile.Synchronization.Domain.Models.Standards
{
    using System;
    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Database.Interfaces;

    /// <summary>
    /// Specification
    /// </summary>
    public class Specification : BaseEntity, IDataVersion
    {
        /// <summary>
        /// Range Min
        /// </summary>
        public decimal? RangeMin { get; set; }

        /// <summary>
        /// Range Min String
        /// </summary>
        public string RangeMinString { get; set; }

        /// <summary>
        /// Gets or sets the Range Max
        /// </summary>
        public decimal? RangeMax { get; set; }

        /// <summary>
        /// Gets or sets the Range Max String
        /// </summary>
        public string RangeMaxString { get; set; }

        /// <summary>
        /// Gets or sets the Tolerance Type
        /// </summary>
        public ToleranceType ToleranceType { get; set; }

        /// <summary>
        /// Gets or sets Precision Type
        /// </summary>
        public PrecisionType PrecisionType { get; set; }

        /// <summary>
        /// Gets or sets Minimum
        /// </summary>
        public decimal? Minimum { get; set; }

        /// <summary>
        /// Gets or sets Maximum
        /// </summary>
        public decimal? Maximum { get; set; }

        /// <summary>
        /// Gets or sets Resolution
        /// </summary>
        public decimal? Resolution { get; set; }

        /// <summary>
        /// Gets or sets Resolution Formula
        /// </summary>
        public string ResolutionFormula { get; set; }

        /// <summary>
        /// Gets or sets Resolution Count
        /// </summary>
        public decimal ResolutionCount { get; set; }

        /// <summary>
        /// Gets or sets the Function Name
        /// </summary>
        public string FunctionName { get; set; }

        /// <summary>
        /// Gets or sets the Parameter Id
        /// </summary>
        public int ParameterId { get; set; }

        /// <summary>
        /// Gets or sets the Standard Id
        /// </summary>
        public int StandardId { get; set; }

        /// <summary>
        /// Gets or sets the Specification Name
        /// </summary>
        public string SpecificationName { get; set; }

        /// <summary>
        /// Gets or sets the Display Order
        /// </summary>
        public int DisplayOrder { get; set; }
        
        /// <summary>
        /// Gets or sets AsPercentOfRange
        /// </summary>
        public bool AsPercentOfRange { get; set; }

        /// <summary>
        /// Gets or sets Precision
        /// </summary>
        public decimal? Precision { get; set; }

        /// <summary>
        /// Gets or sets DataVersion
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets IsMultiTolerance
        /// </summary>
        public bool IsMultiTolerance { get; set; }

        /// <summary>
        /// Gets or sets the Range Min Formula
        /// </summary>
        public string RangeMinFormula { get; set; }

        /// <summary>
        /// Gets or sets the Range Max Formula
        /// </summary>
        public string RangeMaxFormula { get; set; }
        
        /// <summary>
        /// Gets or sets the Is Range End Inclusive
        /// </summary>
        public bool IsRangeEndInclusive { get; set; }

        /// <summary>
        /// Gets or sets the SpecificationMode
        /// </summary>
        public SpecificationMode SpecificationMode { get; set; }

        /// <summary>
        /// Gets or sets the ToleranceMode
        /// </summary>
        public ToleranceMode ToleranceMode { get; set; }

        /// <summary>
        /// Gets or sets the ToleranceUnit
        /// </summary>
        public ToleranceUnit ToleranceUnit { get; set; }

        /// <summary>
        /// Gets or sets the MinimumFormula
        /// </summary>
        public string MinimumFormula { get; set; }

        /// <summary>
        /// Gets or sets the MaximumFormula
        /// </summary>
        public string MaximumFormula { get; set; }

        /// <summary>
        /// Gets or sets the PrecisionFormula
        /// </summary>
        public string PrecisionFormula { get; set; }
    }
}
