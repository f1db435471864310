/*
 * Query row describing one asset for display. It gathers the asset's own name, description, maker,
 * serial, tag and user together with its product, parent product, category, root category and
 * manufacturer.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Assets
{
    public sealed class AssetInfoBlock : IQueryView
    {
        public int? AssetId { get; set; }
        public string AssetName { get; set; }
        public string AssetDescription { get; set; }
        public string AssetMaker { get; set; }
        public string AssetSerialNumber { get; set; }
        public string AssetTag { get; set; }
        public string AssetUser { get; set; }

        public int? ParentProductId { get; set; }

        public string ProductName { get; set; }
        public string ParentProductName { get; set; }
        public string CategoryName { get; set; }
        public string ManufacturerName { get; set; }
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// Shown in place of the raw part number and product name. Their values come from the query
        /// that fills this row.
        /// </summary>
        public string DisplayPartNumber { get; set; }
        public string DisplayProductName { get; set; }

        public int? RootCategoryId { get; set; }

        public int CategoryId { get; set; }
        public string RootCategoryName { get; set; }
        
    }
}
