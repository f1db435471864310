/// System Namespaces
using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Measurements;

/// <summary>
/// Snapshot that captures Tool + Range data at the time of measurement set finalization.
/// Ensures certificates always show point-in-time values even if Calibration Tool or
/// Calibration Tool Range definitions change later.
/// Used by MeasurementPoint snapshots (MeasurementSetId != null).
/// </summary>
public sealed class MeasurementPointToolRangeResponse : BaseResponse
{
    /// <summary>
    /// FK to the associated Measurement Point concept.
    /// For historical snapshots (MeasurementSetId != null): points to the frozen MP copy.
    /// </summary>
    public int MeasurementPointId { get; set; }

    /// <summary>
    /// Tool type: Primary, Auxiliary1, or Auxiliary2 (ordered via EvaluationOrder).
    /// </summary>
    public MeasurementToolType MeasurementToolType { get; set; }

    /// <summary>
    /// Reference to the EnvironmentalCalibrationToolRange that contains the tool's specs.
    /// </summary>
    public int ToolRangeId { get; set; }

    /// <summary>
    /// Tool's resolution from SystemToolRange's Properties dictionary.
    /// </summary>
    public decimal? ToolResolution { get; set; }

    /// <summary>
    /// Tool's minimum range value from SystemToolRange's Properties dictionary.
    /// </summary>
    public decimal? ToolRangeMin { get; set; }

    /// <summary>
    /// Tool's maximum range value from SystemToolRange's Properties dictionary.
    /// </summary>
    public decimal? ToolRangeMax { get; set; }

    /// <summary>
    /// Tool's uncertainty value from SystemToolRange's Properties dictionary.
    /// </summary>
    public decimal? ToolUncertainty { get; set; }

    /// <summary>
    /// Tolerance type for the tool (Absolute, +/-, Relative, +/- Relative).
    /// </summary>
    public ToleranceType ToolToleranceType { get; set; }

    /// <summary>
    /// Tool's tolerance mode (Normal or Auto-calculate).
    /// </summary>
    public ToleranceMode ToolToleranceMode { get; set; }

    /// <summary>
    /// Tool's tolerance unit (%RD or % and tolerance text representation).
    /// </summary>
    public ToleranceUnit ToolToleranceUnit { get; set; }

    /// <summary>
    /// Whether to use correction (error correction) for this tool.
    /// Only applicable for Auxiliary1 and Auxiliary2 tools.
    /// </summary>
    public bool UseErrorCorrection { get; set; }

    /// <summary>
    /// Transformation applied to nominal and measurements (None or Error).
    /// </summary>
    public TransformationType TransformationType { get; set; }

    /// <summary>
    /// Tool's lower tolerance limit from NumericFieldOptions (TLV_MIN).
    /// </summary>
    public decimal? ToolToleranceMin { get; set; }

    /// <summary>
    /// Tool's upper tolerance limit from NumericFieldOptions (TLV_MAX).
    /// </summary>
    public decimal? ToolToleranceMax { get; set; }

    /// <summary>
    /// Precision value computed during formula evaluation (5 decimal precision).
    /// Maps from MP.Precision in standards-driven workflows.
    /// Empty in UUT-driven workflows.
    /// </summary>
    public decimal? ToolPrecision { get; set; }

    /// <summary>
    /// Resolution count computed during formula evaluation (2 decimal precision).
    /// Maps from MP.ResolutionCount in standards-driven workflows.
    /// Empty in UUT-driven workflows.
    /// </summary>
    public decimal? ToolResolutionCount { get; set; }

    /// <summary>
    /// Original precision formula string (for reset functionality).
    /// </summary>
    public string ToolPrecisionFormula { get; set; }

    /// <summary>
    /// UTC timestamps and an opaque row version used for concurrency checks; snapshot rows are
    /// still versioned.
    /// </summary>
    public DateTime CreatedOnUtc { get; set; }
    public DateTime UpdatedOnUtc { get; set; }
    public byte[] DataVersion { get; set; }
}
