namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Mode of a tool range.
    /// </summary>
    public enum ToolRangeMode
    {
        // The range selector's SQL offers a range of mode 0 or 1 for any value from its minimum to
        // its maximum, so a test-value range (the value is the maximum) is neither.
        TestValue = 2
    }
}
