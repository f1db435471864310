/*
 * Tolerance kinds from 0 to 7, one name each; an unset ToleranceType field is None (0).
 */
namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of tolerance.
    /// </summary>
    public enum ToleranceType
    {
        None = 0,
        Absolute = 1,
        Range = 2,
        PlusMinusPercentage = 3,
        PlusMinusPpm = 4,
        Ppm = 5,
        PpmPlus = 6,
        MhoStandard = 7
    }
}
