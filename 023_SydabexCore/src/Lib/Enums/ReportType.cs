namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of report definition.
    /// </summary>
    public enum ReportType
    {
    }
}
