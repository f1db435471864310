using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.ReadingEntryLogics;
using Sydabex.Core.Shared.Models.Measurements;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// State after a reading was entered and the measurement recalculated.
    /// </summary>
    public class MeasurementCalculateResult
    {
        public int MeasurementBatchId { get; private set; }

        public int MeasurementSetId { get; private set; }

        public int? MeasurementConditionId { get; private set; }

        public int? DecimalPlaces { get; private set; }

        public DecimalPlacesLogic DecimalPlacesLogic { get; private set; }

        /// <summary>
        /// The resolution of the entered readings (one unit of their last decimal place), or the
        /// point's stored precision while no reading is entered.
        /// </summary>
        public decimal? Precision { get; private set; }

        /// <summary>
        /// The value the calculation used for the entered reading, null while there is none.
        /// </summary>
        public string CorrectedValue { get; private set; }

        public int Reading { get; private set; }

        public int ActualEntryCount { get; private set; }

        public MeasurementBatchResult MeasurementBatchResult { get; private set; }

        public MeasurementBatchResult MeasurementPointResult { get; private set; }

        public void UpdateDecimalPlaces(int decimalPlaces)
        {
            DecimalPlaces = decimalPlaces;
        }

        public static MeasurementCalculateResult Create(MeasurementModel measurement, MeasurementFormInfo measurementForm,
            MeasurementBatchResult measurementBatchResult, int actualEntryCount, int reading, MeasurementBatchResult measurementPointResult)
        {
            return new MeasurementCalculateResult
            {
                MeasurementBatchId = measurement.MeasurementBatchId,
                MeasurementSetId = measurementForm.MeasurementSetId,
                MeasurementConditionId = measurement.MeasurementConditionId,
                DecimalPlaces = measurementForm.DecimalPlaces,
                DecimalPlacesLogic = measurementForm.DecimalPlacesLogic,
                Precision = measurement.ValuesDecimalPlaces.HasValue
                    ? (decimal)Math.Pow(10, -measurement.ValuesDecimalPlaces.Value)
                    : measurementForm.Precision,
                CorrectedValue = MeasurementValueUtil.GetValue(
                    MeasurementValueUtil.ValuesToStringArray(measurement.Values, measurementForm.Readings), reading, true),
                Reading = reading,
                ActualEntryCount = actualEntryCount,
                MeasurementBatchResult = measurementBatchResult,
                MeasurementPointResult = measurementPointResult
            };
        }
    }
}
