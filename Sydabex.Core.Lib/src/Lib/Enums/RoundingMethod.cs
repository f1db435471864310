namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Rounding method of a unit conversion.
    /// </summary>
    public enum RoundingMethod
    {
    }
}
