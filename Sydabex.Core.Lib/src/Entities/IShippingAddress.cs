namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Entity that refers to the address it is shipped to.
    /// </summary>
    public interface IShippingAddress
    {
        int? ShippingAddressId { get; set; }
    }
}
