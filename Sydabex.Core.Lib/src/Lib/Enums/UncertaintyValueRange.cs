namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Whether uncertainty values are absolute or relative.
    /// </summary>
    public enum UncertaintyValueRange
    {
        InAbsoluteValues = 0,
        InRelativeValues = 1
    }
}
