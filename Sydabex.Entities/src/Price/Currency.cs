/*
 * Holds a currency record with its ISO symbol, name and culture string, plus the companies,
 * client-vendor links, service orders and service pricings that refer to it. It has no conversion
 * or formatting logic.
 */
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Orders;

namespace Sydabex.Entities.Price
{
    /// <summary>
    /// Currency (money) type used in pricing.
    /// </summary>
    public class Currency : BaseEntity
    {
        public string IsoSymbol { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Free text. Nothing here checks it against known culture names.
        /// </summary>
        public string Culture { get; set; }

        // Navigation properties.

        public virtual ICollection<Company> Companies { get; set; }

        public virtual ICollection<ClientVendor> ClientsVendors { get; set; }

        public virtual ICollection<ServiceOrder> ServiceOrders { get; set; }

        public virtual ICollection<ServicePricing> ServicePricings { get; set; }
    }

}
