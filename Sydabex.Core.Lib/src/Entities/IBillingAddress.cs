namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Entity that refers to the address it is billed to.
    /// </summary>
    public interface IBillingAddress
    {
        int? BillingAddressId { get; set; }
    }
}
