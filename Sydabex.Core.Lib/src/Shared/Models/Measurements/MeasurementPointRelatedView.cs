/*
 * Holds one measurement point as plain settable properties: tolerance, nominal, expected-value,
 * channel and tool settings beside the int keys of its set, batch and order item. No property is
 * checked or derived, so each holds only what was assigned.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Models.Measurements
{
    /// <summary>
    /// The columns of a measurement point with its set, batch and order item keys, read without loading navigations.
    /// </summary>
    public class MeasurementPointRelatedView
    {
        public int Id { get; set; }
        public int MeasurementSetId { get; set; }
        public int MeasurementBatchId { get; set; }
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Each bound is nullable and set on its own, so a point may have a minimum, a maximum,
        /// both or neither.
        /// </summary>
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public int? ToleranceDecimalPlaces { get; set; }
        public string ToleranceErrors { get; set; }
        public decimal? Resolution { get; set; }
        /// <summary>
        /// Unlike the nullable Resolution above it, ResolutionCount is a plain decimal and reads 0
        /// when never assigned.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public decimal? Nominal { get; set; }
        public string NominalErrors { get; set; }
        public int? DecimalPlaces { get; set; }
        public decimal? ExpectedValue { get; set; }
        /// <summary>
        /// ExpectedValue and this string are separate properties; nothing here keeps them in step.
        /// </summary>
        public string ExpectedValueRaw { get; set; }
        public int? ExpectedValueDecimalPlaces { get; set; }
        public decimal? BaseValue { get; set; }
        public decimal? TestValue { get; set; }
        public decimal? Precision { get; set; }
        public string SpecificationName { get; set; }
        public string UnitOfMeasure { get; set; }
        public int Readings { get; set; }
        public bool IsForeign { get; set; }
        public MultipleChannelLogic ChannelsType { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public PrecisionType PrecisionType { get; set; }
        public int ChannelCount { get; set; }
        public bool ToolRangeSelected { get; set; }
        public bool ToolSecondaryRangeSelected { get; set; }
        public bool IsToolRangesAvailable { get; set; }
        public bool IsSecondaryToolRangesAvailable { get; set; }
        public int ParameterId { get; set; }
        public bool HideFromCertificate { get; set; }
        /// <summary>
        /// Null when no not-taken result is set; NotTakenReason is assigned independently of it.
        /// </summary>
        public MeasurementNotTakenResult? NotTakenResult { get; set; }
        public string NotTakenReason { get; set; }
        public bool IsMultiTolerance { get; set; }
        public MeasurementPointType MeasurementPointType { get; set; }
        public HysteresisPoint HysteresisPoint { get; set; }
        public int? LinkedMeasurementPointId { get; set; }
        public int DisplayOrder { get; set; }
        public DateTime? CompletedOn { get; set; }
        /// <summary>
        /// Both tool ids are nullable, so a point may have neither tool, either or both.
        /// </summary>
        public int? MeasurementToolId { get; set; }
        public int? MeasurementAdditionalToolId { get; set; }
    }
}
