namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Output format of an exported report.
    /// </summary>
    public enum ReportExportFormat
    {
        Pdf = 0,
        PdfImage = 1,
        Excel = 2,
        Doc = 3
    }
}
