namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Preparation applied to a text value before use.
    /// </summary>
    public enum PrepStrategy
    {
        Trim = 0
    }
}
