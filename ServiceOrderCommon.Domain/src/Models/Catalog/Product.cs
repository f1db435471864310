namespace ServiceOrderCommon.Domain.Models.Catalog
{
    /// <summary>
    /// Catalog product an asset is based on.
    /// </summary>
    public class Product : BaseServiceOrderCommonEntity<int>
    {
        public string ManufacturerPartNumber { get; set; }
        public int CategoryId { get; set; }
        public decimal Weight { get; set; }
        public virtual Category Category { get; set; }
    }
}
