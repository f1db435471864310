namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How values are rounded; zero means no rounding.
    /// </summary>
    public enum RoundingType
    {
        None = 0,
        NoRounding = None,
        SignificantFigures = 1
    }
}
