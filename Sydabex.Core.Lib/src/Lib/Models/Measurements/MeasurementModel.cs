/*
 * Carries one measurement row's readings string, the statistics derived from it and its result,
 * with foreign keys in place of navigations. MeasurementCalculateResult.Create reads Values
 * together with the form's reading count to get the entered reading, and turns ValuesDecimalPlaces
 * into the reported precision.
 */
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// The readings, statistics and result of one Measurement row, loaded and written back
    /// without the entity's navigations.
    /// </summary>
    public class MeasurementModel
    {
        public int Id { get; set; }

        /// <summary>
        /// All readings of the row in one string; Create splits it by the form's Readings count
        /// through MeasurementValueUtil.ValuesToStringArray before taking the reading it was asked
        /// for.
        /// </summary>
        public string Values { get; set; }
        /// <summary>
        /// Create turns this into a precision of ten to its negative power, so 3 gives 0.001; while
        /// it is null, the form's own precision is used instead.
        /// </summary>
        public int? ValuesDecimalPlaces { get; set; }
        public string ValuesErrors { get; set; }

        /// <summary>
        /// Mean, SD, CV, TOL, TUR and TAR each come as a group of value, Raw value, error text and
        /// decimal places.
        /// </summary>
        public double? Mean { get; set; }
        public double? MeanRaw { get; set; }
        public string MeanErrors { get; set; }
        public int? MeanDecimalPlaces { get; set; }
        public decimal? Hysteresis { get; set; }
        public double? SD { get; set; }
        public double? SDRaw { get; set; }
        public string SDErrors { get; set; }
        public int? SDDecimalPlaces { get; set; }
        public double? CV { get; set; }
        public double? CVRaw { get; set; }
        public string CVErrors { get; set; }
        public int? CVDecimalPlaces { get; set; }
        public double? CMC { get; set; }
        public string CMCComments { get; set; }
        public double? TOL { get; set; }
        public double? TOLRaw { get; set; }
        public string TOLErrors { get; set; }
        public int? TOLDecimalPlaces { get; set; }
        public double? Range { get; set; }
        public double? Delta { get; set; }
        public double? MU { get; set; }
        public double? TUR { get; set; }
        public double? TURRaw { get; set; }
        public string TURErrors { get; set; }
        public int? TURDecimalPlaces { get; set; }
        public double? TAR { get; set; }
        public double? TARRaw { get; set; }
        public string TARErrors { get; set; }
        public int? TARDecimalPlaces { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }
        public double? Error { get; set; }
        public double? CalculatedExpectedValue { get; set; }
        public double? CalculatedExpectedValueRaw { get; set; }
        public double? LabMU { get; set; }
        public bool? GuardBandIsValid { get; set; }
        public bool? GuardBandResult { get; set; }
        public string GuardBandString { get; set; }
        public decimal? GuardBandMin { get; set; }
        public decimal? GuardBandMax { get; set; }
        public double? CalculatedUncertainty { get; set; }
        public string DisplayUncertainty { get; set; }
        public string AccuracyClass { get; set; }
        public decimal? AccuracyClassMin { get; set; }
        public decimal? AccuracyClassMax { get; set; }
        public MeasurementResult Result { get; set; }
        public int? Channel { get; set; }

        public int? UpdatedById { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Create copies MeasurementBatchId and MeasurementConditionId into its result, so a new
        /// measurement needs both set before a reading is calculated.
        /// </summary>
        public int MeasurementBatchId { get; set; }
        public int MeasurementPointId { get; set; }
        public int MeasurementSetId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public int? MeasurementConditionId { get; set; }
        public int? UncertaintyBudgetId { get; set; }
    }
}
