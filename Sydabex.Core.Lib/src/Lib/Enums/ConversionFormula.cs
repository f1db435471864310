namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Formula of a unit conversion.
    /// </summary>
    public enum ConversionFormula
    {
        Linear = 0,
        Logarithmic = 1
    }
}
