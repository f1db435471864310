namespace Sydabex.Mobile.Synchronization.Domain.Models.Sites
{
    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// A value or range row for an uncertainty component. UncertaintyComponentId is nullable, so a
    /// row can exist without a component. Every numeric field is a nullable double, unlike the
    /// decimal ranges on Specification, so converting between the two can lose precision. Gain and
    /// Offset sit beside Value, and nothing in this class chooses which one applies. The doc on
    /// UnitsId mentions a units name, but the property holds an int id.
    /// </summary>
    public class UncertaintyValue : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Uncertainty Component Id
        /// </summary>
        public int? UncertaintyComponentId { get; set; }

        /// <summary>
        /// Gets or sets the Range Minimum
        /// </summary>
        public double? RangeMin { get; set; }

        /// <summary>
        /// Gets or sets the Range Maximum
        /// </summary>
        public double? RangeMax { get; set; }

        /// <summary>
        /// Gets or sets the Gain
        /// </summary>
        public double? Gain { get; set; }

        /// <summary>
        /// Gets or sets the Offset
        /// </summary>
        public double? Offset { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public double? Value { get; set; }

        /// <summary>
        /// Gets or sets the parameter the uncertainty is set for
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// Gets or sets the Uncertainty Value Range
        /// </summary>
        public UncertaintyValueRange ValueRange { get; set; }

        /// <summary>
        /// Gets or sets the Influence Type
        /// </summary>
        public InfluenceType? InfluenceType { get; set; }

        /// <summary>
        /// Gets or sets Units
        /// </summary>
        public int? InfluenceUnitsId { get; set; }

        /// <summary>
        /// Gets or sets the Influence Min
        /// </summary>
        public double? InfluenceMin { get; set; }

        /// <summary>
        /// Gets or sets the Influence Max
        /// </summary>
        public double? InfluenceMax { get; set; }
        
        /// <summary>
        /// Gets or sets the Influence Type Name
        /// </summary>
        public string InfluenceTypeName { get; set; }

        /// <summary>
        /// Gets or sets the units name if the value reflects a different parameter than the measured value
        /// </summary>
        public int? UnitsId { get; set; }
    }
}
