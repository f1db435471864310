namespace Sydabex.Core.Lib.Measurements.MeasurementForm
{
    using System.Collections.Generic;
    using System.Globalization;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.ValueObjects;

    /// <summary>
    /// A measurement point as the specification form edits it and as a specification is applied
    /// to it: nominal, range, tolerance, precision, readings and channels.
    /// </summary>
    public class MeasurementPointView
    {
        public int MeasurementPointId { get; set; }
        public int? LinkedMeasurementPointId { get; set; }
        public int MeasurementSetId { get; set; }
        public int? PointId { get; set; }
        public int? StandardId { get; set; }
        public string MeasurementName { get; set; }
        public string SpecificationName { get; set; }
        public SpecificationMode SpecificationMode { get; set; }
        public bool SpecificationApplied { get; set; }
        public bool DefinedAsPercentOfRange { get; set; }
        public bool HasMeasurement { get; set; }
        public bool UseExpectedValue { get; set; }
        public int? AssetRangeId { get; set; }
        public int? MeasurementToolId { get; set; }
        public int? MeasurementAdditionalToolId { get; set; }
        public bool ToolRangeSelected { get; set; }
        public bool IsToolRangesAvailable { get; set; }
        public bool ToolSecondaryRangeSelected { get; set; }
        public bool IsSecondaryToolRangesAvailable { get; set; }
        public int DisplayOrder { get; set; }

        public decimal? Nominal { get; set; }
        public string NominalString { get; set; }
        public int ParameterId { get; set; }
        public string ParameterName { get; set; }
        public string UnitOfMeasure { get; set; }
        public string DisplayFormat { get; set; }
        public int? DecimalPlaces { get; set; }
        public decimal? ConversionMultiplier { get; set; }

        public decimal? RangeMin { get; set; }
        public string RangeMinString { get; set; }
        public string RangeMinFormula { get; set; }
        public decimal? RangeMax { get; set; }
        public string RangeMaxString { get; set; }
        public string RangeMaxFormula { get; set; }

        public ToleranceType ToleranceType { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public string ToleranceMinimumFormula { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public string ToleranceMaximumFormula { get; set; }
        public bool IsMultiTolerance { get; set; }
        public List<MeasurementPointToleranceView> MeasurementPointToleranceViews { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public decimal? Precision { get; set; }
        public string PrecisionFormula { get; set; }
        public decimal? Resolution { get; set; }
        public decimal ResolutionCount { get; set; }

        public int Readings { get; set; }
        public MultipleChannelLogic ChannelsType { get; set; }
        public int ChannelCount { get; set; }

        /// <summary>
        /// The range minimum written to the point: the value, or the formula when it is a plain
        /// number.
        /// </summary>
        public decimal? RangeMinToApply => RangeMin ?? ParseNumber(RangeMinFormula);

        public string RangeMinToApplyString => string.IsNullOrWhiteSpace(RangeMinString) ? RangeMinToApply?.ToString(CultureInfo.InvariantCulture) : RangeMinString;

        /// <summary>
        /// The range maximum written to the point: the value, or the formula when it is a plain
        /// number.
        /// </summary>
        public decimal? RangeMaxToApply => RangeMax ?? ParseNumber(RangeMaxFormula);

        public string RangeMaxToApplyString => string.IsNullOrWhiteSpace(RangeMaxString) ? RangeMaxToApply?.ToString(CultureInfo.InvariantCulture) : RangeMaxString;

        /// <summary>
        /// Precision and resolution count; the limits are kept on the point as raw values.
        /// </summary>
        public Tolerance CreateToleranceWithoutMinMax()
        {
            return Tolerance.CreateWithoutMinMax(Precision, ResolutionCount);
        }

        /// <summary>
        /// The lower tolerance as entered: the formula when it is a plain number, else the value.
        /// </summary>
        public decimal? GetToleranceMinimumRaw()
        {
            return ParseNumber(ToleranceMinimumFormula) ?? ToleranceMinimum;
        }

        /// <summary>
        /// The upper tolerance as entered: the formula when it is a plain number, else the value.
        /// </summary>
        public decimal? GetToleranceMaximumRaw()
        {
            return ParseNumber(ToleranceMaximumFormula) ?? ToleranceMaximum;
        }

        private static decimal? ParseNumber(string value)
        {
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var result) ? result : (decimal?)null;
        }
    }
}
