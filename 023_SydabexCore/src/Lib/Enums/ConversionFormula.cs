namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Formula of a unit conversion.
    /// </summary>
    public enum ConversionFormula
    {
    }
}
