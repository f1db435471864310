namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// As-found or as-left result of a checklist.
    /// </summary>
    public enum ChecklistResultStatus
    {
        NotSet = 0,
        Pass = 1,
        Passed = Pass,
        Fail = 2
    }
}
