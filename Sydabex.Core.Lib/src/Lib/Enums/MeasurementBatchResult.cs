namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Result of a measurement batch or point; zero means no result yet.
    /// </summary>
    public enum MeasurementBatchResult
    {
        None = 0,
        Pending = None,
        NotServiced = None,
        Pass = 1,
        Passed = Pass,
        Fail = 2,
        Failed = Fail,
        Adjusted = 3,
        AdjustedWithUnknownCertificate = 4,
        AdjustedWithRefStandardPastDue = 5,
        ManualPassed = 6,
        ManualPassing = 7,
        FailAndAdjusted = 8,
        FailAndInTolerance = 9,
        FailAndOutOfTolerance = 10,
        FailAndSignificantOOTFailure = 11,
        Repaired = 12,
        AdjustedInSpecs = 13,
        AdjustedOutOfSpecs = 14,
        PassLimited = 15,
        FailLimited = 16,
        NaN = 17,
        // A batch without a result yet: new batches are created Pending, and commencing work claims
        // an Incomplete one.
        Incomplete = None
    }
}
