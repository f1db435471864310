namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Who may see a report.
    /// </summary>
    public enum ReportVisibility
    {
        All = 0,
        ClientSide = 1
    }
}
