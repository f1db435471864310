namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Result of a service on an asset; zero means no result.
    /// </summary>
    public enum ServiceResultStatus
    {
        None = 0,
        NotSet = None,
        Undefined = None,
        Unknown = None,
        NA = None,
        NotServiced = None,
        NotPerformed = None,
        NA__INCOMPLETE__ESCALATED = 1,
        UnReportableWithCode = 2,
        Pass = 5,
        Fail = 6,
        Adjusted = 7,
        FailSignificant = 8
    }
}
