/*
 * Carries one measurement set's summary for charting: product, order, client-vendor and item ids,
 * the nominal with mean and sd, units, tolerance and expected-value settings, resolution,
 * precision and reading-entry options. Nominal, Mean, SD and the units match the inputs of
 * MeasurementChartModel.CreateChartModel, which takes a decimal nominal and double mean and sd.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Report.Chart.Models
{
    public sealed class MeasurementChartView
    {
        public int ProductId { get; set; }

        public int ServiceOrderId { get; set; }

        public int ClientVendorId { get; set; }

        public int ServiceOrderItemId { get; set; }

        public decimal Nominal { get; set; }

        public double Mean { get; set; }

        public double SD { get; set; }

        public string UnitOfMeasure { get; set; }

        public string AbbreviatedUOM { get; set; }

        public int MeasurementSetId { get; set; }

        public int ParameterId { get; set; }

        public decimal? ExpectedValue { get; set; }

        public decimal? ToleranceMin { get; set; }

        public decimal? ToleranceMax { get; set; }

        public ToleranceType ToleranceType { get; set; }

        public bool UseExpectedValue { get; set; }

        public decimal ResolutionCount { get; set; }

        public decimal? Resolution { get; set; }

        public decimal? Precision { get; set; }

        public PrecisionType PrecisionType { get; set; }

        /// <summary>
        /// Internal setter: only this assembly, or a friend assembly, can assign the reading count.
        /// </summary>
        public int Readings { get; internal set; }

        public string Values { get; set; }

        public ReadingEntryLogic ReadingEntryLogic { get; set; }

        public ReadingEntryMath ReadingEntryMath { get; set; }
    }
}
