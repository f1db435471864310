namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a tool applies to measurement points.
    /// </summary>
    public enum ToolApplicationMode
    {
        // A tool's ranges are offered one by one (0). The range choices of an Applicable tool are
        // the combinations of its ranges, in groups, which the range selector reads as
        // ToolRangeCombo, the range preselection as Grouped and the tool model as MeasurementPoints.
        Applicable = 1,
        ToolRangeCombo = Applicable,
        MeasurementPoints = Applicable,
        Grouped = Applicable,
        Conversion = 4
    }
}
