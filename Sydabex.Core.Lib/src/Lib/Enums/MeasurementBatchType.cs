/*
 * Kinds of measurement batch, with NotSet an alias for None (0).
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of measurement batch.
    /// </summary>
    public enum MeasurementBatchType
    {
        None = 0,
        NotSet = None,
        AsFound = 1,
        AsLeft = 2,
        Adjustment = 3,
        Verification = 4,
        FieldCheck = 5,
        ReadingSet = 6,
        /// <summary>
        /// Adjusted (7) is a different value from Adjustment (3).
        /// </summary>
        Adjusted = 7
    }
}
