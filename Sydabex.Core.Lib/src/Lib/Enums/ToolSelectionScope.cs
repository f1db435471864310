namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Scope a tool selection applies to.
    /// </summary>
    public enum ToolSelectionScope
    {
        Point = 0,
        Set = 1,
        SetAllPoints = 2,
        Batch = 3,
        OrderItem = 4,
        Order = 5,
        Employee = 6,
        ShowByWorkorder = 7
    }
}
