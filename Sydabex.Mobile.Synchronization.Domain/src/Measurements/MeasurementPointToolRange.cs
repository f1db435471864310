/*
 * Records one tool range used by a MeasurementPoint, holding that range's resolution, limits,
 * uncertainty, tolerance settings and precision in its own columns, tagged with a
 * MeasurementToolType.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Measurements
{
    public class MeasurementPointToolRange: BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded
    {
        public int MeasurementPointId { get; set; }
        public virtual MeasurementPoint MeasurementPoint { get; set; }
        public MeasurementToolType MeasurementToolType { get; set; }
        /// <summary>
        /// ToolRangeId is non-nullable here, unlike the obsolete ToolRangeId on MeasurementPoint,
        /// so every row names a ToolRange.
        /// </summary>
        public int ToolRangeId { get; set; }
        public virtual Assets.ToolRange ToolRange { get; set; }
        /// <summary>
        /// These numeric columns are separate from the linked ToolRange, and nothing in this class
        /// keeps them in step with it.
        /// </summary>
        public decimal? ToolResolution { get; set; }
        public decimal? ToolRangeMin { get; set; }
        public decimal? ToolRangeMax { get; set; }
        public decimal? ToolUncertainty { get; set; }
        public ToleranceType ToolToleranceType { get; set; }
        public ToleranceMode ToolToleranceMode { get; set; }
        public ToleranceUnit ToolToleranceUnit { get; set; }
        public bool UseErrorCorrection { get; set; }
        public TransformationType TransformationType { get; set; }
        public decimal? ToolToleranceMin { get; set; }
        public decimal? ToolToleranceMax { get; set; }
        public decimal? ToolPrecision { get; set; }
        public decimal ToolResolutionCount { get; set; }

        public string ToolPrecisionFormula { get; set; }
        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public byte[] DataVersion { get; set; }
        /// <summary>
        /// Passes a fixed type-name string to the inherited ComposeDeletionInfo, so a copy of this
        /// class for another type would need its own name here.
        /// </summary>
        public string GetDeleteInfo() => ComposeDeletionInfo("MeasurementPointToolRange");
        public bool IsLocallyAdded { get; set; }
    }
}
