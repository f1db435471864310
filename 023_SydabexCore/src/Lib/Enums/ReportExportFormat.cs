namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Output format of an exported report.
    /// </summary>
    public enum ReportExportFormat
    {
    }
}
