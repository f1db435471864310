namespace Sydabex.Core.Lib.Measurements.Uncertainty
{
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// One value row of an uncertainty component: the value (or gain/offset) that applies within a measured-value or influence range.
    /// </summary>
    public class ComponentValue
    {
        public double? RangeMax { get; set; }
        public double? RangeMin { get; set; }
        public double? Gain { get; set; }
        public double? Offset { get; set; }
        public double? Value { get; set; }
        public string ParameterName { get; set; }
        public UncertaintyValueRange ValueRange { get; set; }
        public double? InfluenceMax { get; set; }
        public double? InfluenceMin { get; set; }
        public InfluenceType? InfluenceType { get; set; }
        public string InfluenceTypeName { get; set; }
        public int? UnitsId { get; set; }
        public int? InfluenceUnitsId { get; set; }
    }
}
