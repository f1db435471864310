/*
 * Join entity that pairs a catalog product with a standard through both foreign keys and matching
 * virtual navigation properties.
 */
namespace MeasurementCommon.Domain.Models.Standards
{
    using global::MeasurementCommon.Domain.Models.Catalog;

    public class ProductStandard : BaseMeasurementCommonEntity<int>
    {
        public int StandardId { get; set; }
        public int ProductId { get; set; }

        public virtual Product Product { get; set; }
        public virtual Standard Standard { get; set; }
    }
}
