/*
 * Records one tool range chosen for a measurement point, tagged with a tool type and holding the
 * range's resolution, limits, uncertainty, tolerance settings and precision. Unlike the same-named
 * fields on MeasurementPoint, ToolResolutionCount is decimal? here and ToolRangeId is a required
 * int rather than an obsolete nullable one.
 */
using System;

namespace Sydabex.Sync.Models.Put.Measurements;

public sealed class MeasurementPointToolRange : PutBase
{
    public int MeasurementPointId { get; set; }
    public Core.Lib.Enums.MeasurementToolType MeasurementToolType { get; set; }
    public int ToolRangeId { get; set; }
    public decimal? ToolResolution { get; set; }
    public decimal? ToolRangeMin { get; set; }
    public decimal? ToolRangeMax { get; set; }
    public decimal? ToolUncertainty { get; set; }
    public Core.Lib.Enums.ToleranceType ToolToleranceType { get; set; }
    public Core.Lib.Enums.ToleranceMode ToolToleranceMode { get; set; }
    public Core.Lib.Enums.ToleranceUnit ToolToleranceUnit { get; set; }
    public bool UseErrorCorrection { get; set; }
    public Core.Lib.Enums.TransformationType TransformationType { get; set; }
    public decimal? ToolToleranceMin { get; set; }
    public decimal? ToolToleranceMax { get; set; }
    public decimal? ToolPrecision { get; set; }
    public decimal? ToolResolutionCount { get; set; }
    public string ToolPrecisionFormula { get; set; }
    /// <summary>
    /// Non-nullable DateTimes read DateTime.MinValue when unset.
    /// </summary>
    public DateTime CreatedOnUtc { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    /// <summary>
    /// Stored by reference, so the array assigned here is the one later readers see.
    /// </summary>
    public byte[] DataVersion { get; set; }

}
