namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a tool applies to measurement points.
    /// </summary>
    public enum ToolApplicationMode
    {
        Applicable = 0,
        ToolRangeCombo = 1,
        MeasurementPoints = 2,
        Grouped = 3,
        Conversion = 4
    }
}
