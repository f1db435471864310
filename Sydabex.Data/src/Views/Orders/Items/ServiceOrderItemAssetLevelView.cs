/*
 * Gathers the service setup for an order item's asset and product: service group, type and level,
 * document reference, as-found and as-left standard groups, and whether the vendor may select
 * specifications.
 */
namespace Sydabex.Data.Views.Orders.Items
{
    public class ServiceOrderItemAssetLevelView
    {
        public int ServiceOrderItemId { get; set; }

        public int AssetId { get; set; }

        public int ProductId { get; set; }

        public int? ServiceGroupId { get; set; }

        public string ServiceType { get; set; }

        public int? ServiceLevelId { get; set; }

        public bool AllowVendorSelectSpecifications { get; set; }

        public string ServiceLevelName { get; set; }

        public string ServiceLevelCode { get; set; }

        public string DocumentNumber { get; set; }

        public string DocumentSection { get; set; }

        public int? AsFoundStandardGroupId { get; set; }

        public int? AsLeftStandardGroupId { get; set; }

        public string ServiceNotes { get; set; }
    }
}
