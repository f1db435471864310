/*
 * Carries one environment factor reading for a measurement condition, with optional value and
 * unit, tagged with the batch it came from.
 */
using Sydabex.Database.Interfaces;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Report.Datasets
{
    public sealed class MeasurementConditionFactorReport
    {
        public int MeasurementConditionId { get; set; }  // Join
        public int ServiceOrderItemId { get; set; }
        public EnvironmentFactors FactorId { get; set; } // Join
        public decimal? Value { get; set; } // Allows null
        public string? UnitOfMeasure { get; set; }
        public MeasurementBatchType BatchType { get; set; }   // Join

        /// <summary>
        /// Each helper matches exactly one batch type, so a row with any other BatchType, such as
        /// None, makes both return false.
        /// </summary>
        public bool OnlyAsFound() => BatchType == MeasurementBatchType.AsFound;
        public bool OnlyAsLeft() => BatchType == MeasurementBatchType.AsLeft;
    }
}
