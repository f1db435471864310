namespace MeasurementCommon.Storage.Repositories.Orders.Views
{
    /// <summary>
    /// Asset, company and order data of a service order item. StandardId, ServiceGroupId and
    /// ServiceLevelId are nullable, so an item may have no standard, service group or service
    /// level.
    /// </summary>
    public class OrderItemAssetView
    {
        /// <summary>
        /// Asset identity.
        /// </summary>
        public int AssetId { get; set; }
        /// <summary>
        /// Client company identity.
        /// </summary>
        public int ClientCompanyId { get; set; }
        /// <summary>
        /// Client product identity.
        /// </summary>
        public int ProductId { get; set; }
        /// <summary>
        /// Asset company identity.
        /// </summary>
        public int AssetCompanyId { get; set; }
        /// <summary>
        /// Service order identity.
        /// </summary>
        public int ServiceOrderId { get; set; }
        /// <summary>
        /// Client vendor identity.
        /// </summary>
        public int ClientVendorId { get; set; }
        /// <summary>
        /// Equipment standard identification.
        /// </summary>
        public int? StandardId { get; set; }
        /// <summary>
        /// Sydabex service group id.
        /// </summary>
        public int? ServiceGroupId { get; set; }
        /// <summary>
        /// Sydabex service level id.
        /// </summary>
        public int? ServiceLevelId { get; set; }
    }
}
