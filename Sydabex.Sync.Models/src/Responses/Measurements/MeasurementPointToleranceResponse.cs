/// System Namespaces
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Measurements;

/// <summary>
/// Relational table that supports multiple tolerance formulas for Measurement Points.
/// Each MP can have N tolerances, all active — each tolerance uses its own formula + factors.
/// Also used as snapshot to capture tolerance specifications at the time of measurement set
/// finalization, ensuring certificates always show point-in-time values even if MP definition
/// changes later.
/// </summary>
public sealed class MeasurementPointToleranceResponse : BaseResponse
{
    /// <summary>
    /// Both live and snapshot tolerances use this shape, so it must keep enough fields to show a
    /// finalised certificate unchanged.
    /// </summary>
    public string AccuracyClass { get; set; }

    /// <summary>
    /// Execution order for evaluating this tolerance (lowest value first).
    /// Used to determine evaluation sequence when multiple tolerances exist.
    /// For standards-driven MPs: derives from "Sub-division" label ("N1 (100%)" → 0, "N2 (20%)" → 1).
    /// For UUT-driven MPs: defaults to active criteria order from Measurement Point Settings.
    /// </summary>
    public int EvaluationOrder { get; set; }

    /// <summary>
    /// UTC timestamps and an opaque row version used for concurrency checks.
    /// </summary>
    public System.DateTime UpdatedOnUtc { get; set; }
    public System.DateTime CreatedOnUtc { get; set; }
    public byte[] DataVersion { get; set; }

    /// <summary>
    /// Evaluated acceptance threshold lower bound (16 decimals precision).
    /// </summary>
    public System.Nullable<decimal> Minimum { get; set; }
    
    /// <summary>
    /// Original formula for lower bound calculation.
    /// </summary>
    public string MinimumFormula { get; set; }
    
    /// <summary>
    /// Evaluated acceptance threshold upper bound (16 decimals precision).
    /// </summary>
    public System.Nullable<decimal> Maximum { get; set; }
    
    /// <summary>
    /// Original formula for upper bound calculation.
    /// </summary>
    public string MaximumFormula { get; set; }
    
    /// <summary>
    /// Raw lower bound before transformation (legacy compatibility).
    /// </summary>
    public System.Nullable<decimal> MinimumRaw { get; set; }

    /// <summary>
    /// Raw upper bound before transformation (legacy compatibility).
    /// </summary>
    public System.Nullable<decimal> MaximumRaw { get; set; }

    /// <summary>
    /// Precision value after formula evaluation (inherited by MP).
    /// </summary>
    public System.Nullable<decimal> Precision { get; set; }

    /// <summary>
    /// Resolution count computed during formula evaluation (inherited by MP).
    /// </summary>
    public decimal ResolutionCount { get; set; }

    /// <summary>
    /// FK to parent Measurement Point.
    /// For historical snapshots (MeasurementSetId != null): points to the frozen MP copy.
    /// </summary>
    public int MeasurementPointId { get; set; }
}
