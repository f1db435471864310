namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Which period a schedule shows in reports.
    /// </summary>
    public enum UsePeriodInReports
    {
    }
}
