/*
 * Carries one tool range attached to a measurement point by id, with the tool's limits, tolerance
 * settings and transformation options.
 */
using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.ValueObjects;

namespace Sydabex.Sync.Models.Post.Measurements;

public sealed class MeasurementPointToolRange : PostBase, IVersionable, IUpdatedOnUtc
{
    public int MeasurementPointId { get; set; }
    public MeasurementToolType MeasurementToolType { get; set; }
    public int ToolRangeId { get; set; }
    public decimal? ToolResolution { get; set; }
    public decimal? ToolRangeMin { get; set; }
    public decimal? ToolRangeMax { get; set; }
    public decimal? ToolUncertainty { get; set; }
    /// <summary>
    /// Starts from Tolerance.CreateDefault() so a new instance holds a tolerance object before
    /// anything sets it; every other property starts at its type's default.
    /// </summary>
    public Tolerance ToolTolerance { get; set; } = Tolerance.CreateDefault();
    public ToleranceType ToolToleranceType { get; set; }
    public ToleranceMode ToolToleranceMode { get; set; }
    public ToleranceUnit ToolToleranceUnit { get; set; }
    public bool UseErrorCorrection { get; set; }
    public TransformationType TransformationType { get; set; }
    public string? ToolPrecisionFormula { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    public byte[] DataVersion { get; set; }
}
