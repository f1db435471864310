/*
 * Catalog entities. A Product refers to its Manufacturer and Category by non-nullable ids and may
 * point to a parent grouped product of the same type. Manufacturer holds only a name.
 */
namespace MeasurementCommon.Domain.Models.Catalog
{
    using Attributes;

    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;

    public class Manufacturer : BaseMeasurementCommonEntity<int>
    {
        public string Name { get; set; }
    }

    public class Product : BaseMeasurementCommonEntity<int>
    {
        public bool IsGeneric { get; set; }
        public int ManufacturerId { get; set; }
        public int? ParentGroupedProductId { get; set; }
        public string Name { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public int CategoryId { get; set; }

        /// <summary>
        /// ParentProduct has the same type as its owner, so a chain of parents can be walked by
        /// following it until it is null.
        /// </summary>
        public virtual Product ParentProduct { get; set; }
        public virtual Category Category { get; set; }
        public virtual Manufacturer Manufacturer { get; set; }
    }
}
