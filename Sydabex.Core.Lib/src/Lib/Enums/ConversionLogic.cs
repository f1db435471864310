namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a measured value is converted between units.
    /// </summary>
    public enum ConversionLogic
    {
    }
}
