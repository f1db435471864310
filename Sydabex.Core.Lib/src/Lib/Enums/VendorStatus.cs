namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// State of a vendor for a client.
    /// </summary>
    public enum VendorStatus
    {
    }
}
