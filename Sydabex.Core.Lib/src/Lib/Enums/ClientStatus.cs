namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// State of a client company.
    /// </summary>
    public enum ClientStatus
    {
        Open = 0
    }
}
