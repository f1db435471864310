/*
 * Defines a measured parameter for one tool type: its name, unit, display format, abbreviation,
 * aliases and key, plus optional conversion settings placing it in a conversion group relative to
 * a base parameter. Navigation collections tie it to certification capabilities, specifications,
 * uncertainty budgets and components, service measurements, measurement sets and points, and tool
 * ranges. ToolType.Parameters is the inverse of ToolTypeId.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Sites;
using Sydabex.Entities.Standards;
using System.Collections.Generic;

namespace Sydabex.Entities.Commons
{
    public class Parameter : BaseEntity
    {
        #region Properties

        /// <summary>
        /// Not nullable: each parameter belongs to exactly one tool type, and an unset id reads as
        /// 0.
        /// </summary>
        public int ToolTypeId { get; set; }
        public string ParameterName { get; set; }
        public string UnitOfMeasure { get; set; }
        public string DisplayFormat { get; set; }
        public string Abbreviation { get; set; }
        /// <summary>
        /// All aliases are held in this one string.
        /// </summary>
        public string Aliases { get; set; }
        /// <summary>
        /// Nullable, so a parameter with no base leaves it null; only the id is declared, with no
        /// navigation property for the base.
        /// </summary>
        public int? BaseParameterId { get; set; }
        public string Key { get; set; }
        public string ConversionGroup { get; set; }
        /// <summary>
        /// The formula is an enum value, while the scale, log scale and offset factors are nullable
        /// decimals, so a formula can be set without any factor.
        /// </summary>
        public ConversionFormula ConversionFormula { get; set; }
        public decimal? ConversionScaleFactor { get; set; }
        public decimal? ConversionLogScaleFactor { get; set; }
        public decimal? ConversionOffset { get; set; }

        #endregion Properties

        #region Navigation properties        

        public virtual ToolType ToolType { get; set; }

        /// <summary>
        /// Gets or sets Certification Capabilities navigation property.
        /// </summary>
        public virtual ICollection<CertificationCapability> CertificationCapabilities { get; set; }

        /// <summary>
        /// Gets or sets the specification.
        /// </summary>
        public virtual ICollection<Specification> Specifications { get; set; }

        /// <summary>
        /// Gets or sets the uncertainty budget.
        /// </summary>
        public virtual ICollection<UncertaintyBudget> UncertaintyBudgets { get; set; }

        /// <summary>
        /// Gets or sets the service measurement.
        /// </summary>
        public virtual ICollection<ServiceMeasurement> ServiceMeasurements { get; set; }

        public virtual ICollection<MeasurementSet> MeasurementSets { get; set; }

        public virtual ICollection<MeasurementPoint> MeasurementPoints { get; set; }

        public virtual ICollection<ToolRange> ToolRanges { get; set; }

        /// <summary>
        /// Gets or sets the uncertainty component.
        /// </summary>
        public virtual ICollection<UncertaintyComponent> UncertaintyComponents { get; set; }

        #endregion Navigation properties
    }
}
