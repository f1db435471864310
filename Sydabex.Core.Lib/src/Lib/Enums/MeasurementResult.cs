namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Result of a single measurement; zero means no result yet.
    /// </summary>
    public enum MeasurementResult
    {
        None = 0,
        Pending = None,
        Passed = 1,
        PASS = Passed,
        Failed = 2,
        Adjusted = 3,
        ADJUST = Adjusted,
        PASS_TIE = 4,
        ACCEPT_PLUS = 5,
        ACCEPT_STAR = 6,
        Unsolicited = 7,
        NaN = 8
    }
}
