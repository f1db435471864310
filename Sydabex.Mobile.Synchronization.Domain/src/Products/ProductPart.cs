namespace Sydabex.Mobile.Synchronization.Domain.Models.Products
{
    using Sydabex.Core.Entity;

    /// <summary>
    /// Product Part
    /// </summary>
    public class ProductPart : BaseEntity 
    {
        /// <summary>
        /// Gets or sets the CompanyId
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the Product this Part belongs to
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Gets or sets the Display Name
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the Part Number
        /// </summary>
        public string DisplayPartNumber { get; set; }

        /// <summary>
        /// Gets or sets the UnitSalePrice
        /// </summary>
        public decimal? UnitSalePrice { get; set; }

        /// <summary>
        /// Gets or sets the Supplier Information
        /// </summary>
        public string SupplierInformation { get; set; }

        /// <summary>
        /// Gets or sets the Quantity On Hand
        /// </summary>
        public int QuantityOnHand { get; set; }
    }
}
