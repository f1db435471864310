namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a precision value is expressed.
    /// </summary>
    public enum PrecisionType
    {
        None = 0,
        Absolute = 1,
        Percent = 2,
        ToolUnit = 3
    }
}
