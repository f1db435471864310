namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Which date an order is processed by.
    /// </summary>
    public enum ProcessDateOption
    {
    }
}
