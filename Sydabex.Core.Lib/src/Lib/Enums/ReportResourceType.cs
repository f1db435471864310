namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of report resource.
    /// </summary>
    public enum ReportResourceType
    {
        Normal = 0,
        Pdf = 1,
        PdfImage = 2,
        LabelReport = 3,
        Excel = 4,
        Doc = 5,
        Custom = 6
    }
}
