/*
 * Stores one tolerance entry for a MeasurementPoint, tagged with an AccuracyClass and an
 * EvaluationOrder, with its minimum, maximum and precision held in value, raw and formula forms.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementPointTolerance: BaseEntity, IDataVersion, ILocallyAdded
    {
        public string AccuracyClass { get; set; }
        public int EvaluationOrder { get; set; }
        public DateTime UpdatedOnUtc { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        /// <summary>
        /// Only the id links back to the point; unlike MeasurementPointToolRange, this class has no
        /// MeasurementPoint navigation property.
        /// </summary>
        public int MeasurementPointId { get; set; }
        public decimal? Minimum { get; set; }

        public decimal? MinimumRaw { get; set; }
        public decimal? Maximum { get; set; }
        public decimal? MaximumRaw { get; set; }
        public decimal? Precision { get; set; }
        
        /// <summary>
        /// ResolutionCount is non-nullable and reads 0 if it is never set.
        /// </summary>
        public decimal ResolutionCount { get; set; }
        public bool IsLocallyAdded { get; set; }

        public byte[] DataVersion { get; set; }
        public string MinimumFormula { get; set; }
        public string MaximumFormula { get; set; }
        public string PrecisionFormula { get; set; }
    }
}
