namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Mode of a tool range.
    /// </summary>
    public enum ToolRangeMode
    {
        TestValue = 0
    }
}
