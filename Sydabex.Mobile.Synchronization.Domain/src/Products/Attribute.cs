namespace Sydabex.Mobile.Synchronization.Domain.Models.Products
{
    using System;

    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Product Attributes
    /// </summary>
    public class Attribute : BaseEntity 
    {
        /// <summary>
        /// Gets or sets the Name for this Product Attribute
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Company
        /// </summary>
        public int? CompanyId { get; set; }

        /// <summary>
        /// Gets or sets IsService
        /// </summary>
        public bool IsService { get; set; }

        /// <summary>
        /// Gets or sets the AttributeScope
        /// </summary>
        public AttributeScope AttributeScope { get; set; }
    }
}
