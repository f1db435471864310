namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How an order is returned.
    /// </summary>
    public enum OrderReturnOption
    {
    }
}
