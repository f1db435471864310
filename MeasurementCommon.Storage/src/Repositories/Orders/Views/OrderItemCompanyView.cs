namespace MeasurementCommon.Storage.Repositories.Orders.Views
{
    /// <summary>
    /// Companies linked to a service order item: client, vendor and asset owner, along with the
    /// asset itself.
    /// </summary>
    public class OrderItemCompanyView
    {
        #region Properties
        /// <summary>
        /// Service order item id.
        /// </summary>
        public int ServiceOrderItemId { get; set; }
        /// <summary>
        /// Asset id.
        /// </summary>
    public int AssetId { get; set; }
    /// <summary>
    /// Client company id.
    /// </summary>
    public int ClientCompanyId { get; set; }
    /// <summary>
    /// Client vendor id.
    /// </summary>
    public int VendorCompanyId { get; set; }
    /// <summary>
    /// Client asset company id.
    /// </summary>
    public int AssetCompanyId { get; set; }
        #endregion 
    }
}
