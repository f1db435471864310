/*
 * Carries a measurement set's settings, progress counts and points for the specification form and
 * the set-up, with no logic beyond one alias. MeasurementSetId has no storage of its own and reads
 * and writes Id. The counts and the point list are plain properties, and nothing here keeps them
 * in step.
 */
namespace Sydabex.Core.Lib.Measurements.MeasurementForm
{
    using System.Collections.Generic;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// A measurement set of a batch as the specification form and the measurement set-up read it:
    /// its settings, progress counts and points.
    /// </summary>
    public class MeasurementSetView
    {
        public int Id { get; set; }

        /// <summary>
        /// The set's id under the name the specification code uses; the same value as Id.
        /// </summary>
        public int MeasurementSetId
        {
            // Because both names share one value, a mapper or serializer that writes both keeps
            // whichever it writes last.
            get => Id;
            set => Id = value;
        }

        public string MeasurementName { get; set; }
        public string Color { get; set; }
        public int ToolTypeId { get; set; }
        public int? DefaultParameterId { get; set; }
        public int? DecimalPlaces { get; set; }
        public DecimalPlacesLogic DecimalPlacesLogic { get; set; }
        public int? SignificantFigures { get; set; }
        public bool UseBaseValue { get; set; }
        public bool UseExpectedValue { get; set; }
        public bool IsAccredited { get; set; }
        public bool IsCmcAutomaticCalculationAllowed { get; set; }
        public bool MeanInSpec { get; set; }
        public bool CvInSpec { get; set; }
        public bool SdInSpec { get; set; }
        public bool DeltaInSpec { get; set; }
        public bool RangeInSpec { get; set; }
        public bool CheckAmbiguousPF { get; set; }
        public string CustomFieldsDescription { get; set; }
        /// <summary>
        /// A plain count that is set separately, not derived from MeasurementPoints.
        /// </summary>
        public int MeasurementPointsCount { get; set; }
        public int MeasurementPointsCompletedCount { get; set; }
        public bool OrderByStatusCompleted { get; set; }
        public EnvironmentMask EnvironmentMask { get; set; }
        /// <summary>
        /// Nullable, so null means no rounding type is set for the readings.
        /// </summary>
        public RoundingType? ReadingRoundingType { get; set; }
        public int? MeasurementNotTakenMaxAttempts { get; set; }
        /// <summary>
        /// Both attempt counts are nullable and independent; nothing here keeps the remaining count
        /// at or below the maximum.
        /// </summary>
        public int? MeasurementNotTakenRemainingAttempts { get; set; }
        public bool TrackEnvironmentConditionsSeparately { get; set; }
        public string Metadata { get; set; }

        public int? SpecificationId { get; set; }
        public int? SpecificationFormulaId { get; set; }
        public string SetName { get; set; }
        public int? UnitStateId { get; set; }
        public int? AssetTypeId { get; set; }
        public int? AssetRampIdentificationId { get; set; }
        public bool IsUpDown { get; set; }

        /// <summary>
        /// No initializer, so the list is null until a caller sets it.
        /// </summary>
        public List<MeasurementPointView> MeasurementPoints { get; set; }
    }
}
