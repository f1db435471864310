namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// State of a service contract.
    /// </summary>
    public enum ContractStatus
    {
        Active = 0
    }
}
