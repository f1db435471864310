/*
 * Flat row describing a product: its id and name, parent product name, a generic flag, display and
 * manufacturer part numbers, and the manufacturer name.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Products
{
    public class ProductAssetView : IQueryView
    {
        public int ProductId { get; set; }

        public string ProductName { get; set; }

        public string ParentProductName { get; set; }

        public bool IsGeneric { get; set; }

        public string DisplayPartNumber { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string ManufacturerName { get; set; }
    }
}
