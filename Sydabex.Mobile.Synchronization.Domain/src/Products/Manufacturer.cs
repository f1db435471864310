namespace Sydabex.Mobile.Synchronization.Domain.Models.Products
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Manufacturer
    /// </summary>
    public sealed class Manufacturer : BaseEntity 
    {
        /// <summary>
        /// Gets or sets the Manufacturer Name 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the company that owns this Manufacturer
        /// </summary>
        public int? CompanyId { get; set; }
    }
}
