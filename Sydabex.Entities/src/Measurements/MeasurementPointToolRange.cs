/*
 * Links a measurement point to one tool range, tagged with a MeasurementToolType. It holds that
 * range's resolution, limits, uncertainty, tolerance settings, precision and error-correction
 * choice for the point. Its fields match the tool fields marked Obsolete on MeasurementPoint, and
 * ToolRangeId is required here where the point's own ToolRangeId is nullable.
 */
using System;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;

namespace Sydabex.Entities.Measurements;

public class MeasurementPointToolRange : BaseEntity, IDataVersion, ILogDeleted, ILocallyAdded
{
    public int MeasurementPointId { get; set; }
    public virtual MeasurementPoint MeasurementPoint { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }

    public int ToolRangeId { get; set; }
    public virtual ToolRange ToolRange { get; set; }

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
    /// Hands the type name to ComposeDeletionInfo on the base class, as the other logged-deleted
    /// entities here do.
    /// </summary>
    public string GetDeleteInfo()
    {
        return ComposeDeletionInfo(nameof(MeasurementPointToolRange));
    }

    public bool IsLocallyAdded { get; set; }
}
