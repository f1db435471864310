using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Products.Filters
{
    /// <summary>
    /// Filter for getting product standard counters.
    /// </summary>
    public sealed class ProductStandardCounterFilter
    {
        /// <summary>
        /// Product identifier.
        /// </summary>
        public int ProductId { get; set; }
        /// <summary>
        /// Service order item ids.
        /// </summary>
        public IEnumerable<int> ItemIds { get; set; }
        /// <summary>
        /// Client company id.
        /// </summary>
        public int ClientCompanyId { get; set; }
        /// <summary>
        /// Vendor company id.
        /// </summary>
        public int VendorCompanyId { get; set; }
        /// <summary>
        /// Asset (tool) owner company id, only for measurement tool standards.
        /// </summary>
        public int AssetCompanyId { get; set; }
        /// <summary>
        /// True also includes Sydabex specifications in the counters.
        /// </summary>
        public bool IncludeSydabexSpecifications { get; set; }
    }
}
