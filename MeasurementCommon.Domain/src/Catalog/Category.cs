/*
 * Category adds only an optional RootCategoryId to the shared base entity, with no navigation to
 * that root.
 */
namespace MeasurementCommon.Domain.Models.Catalog
{
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;

    public class Category : BaseMeasurementCommonEntity<int>
    {
        public int? RootCategoryId { get; set; }
    }
}
