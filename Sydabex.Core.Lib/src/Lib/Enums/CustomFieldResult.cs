namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Manual pass/fail result of a measurement set's custom fields; a tap cycles None, Fail, Pass.
    /// </summary>
    public enum CustomFieldResult
    {
        None = 0,
        NotEntered = None,
        NotSpecified = None,
        Fail = 1,
        Pass = 2
    }
}
