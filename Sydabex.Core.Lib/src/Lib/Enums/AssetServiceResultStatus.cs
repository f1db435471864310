namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Result of an asset service record (overall, as found and as left). The "no result"
    /// names share 0 and NA__INCOMPLETE__ESCALATED and the pass/fail results have the same values as in
    /// ServiceResultStatus.
    /// </summary>
    public enum AssetServiceResultStatus
    {
        NotPerformed = 0,
        NA = NotPerformed,
        Unknown = NotPerformed,
        NotServiced = NotPerformed,
        NA__INCOMPLETE__ESCALATED = 1,
        Serviced = 2,
        Inspected = 3,
        DoNotService = 4,
        NotAvailable = DoNotService,
        Pass = 5,
        Fail = 6,
        Adjusted = 7,
        FailSignificant = 8
    }
}
