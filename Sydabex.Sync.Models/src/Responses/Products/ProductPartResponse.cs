/*
 * Lists a product's part with display name, part number, supplier text and stock count; unsealed,
 * unlike most sibling response types.
 */
namespace Sydabex.Sync.Models.Responses.Products
{
    public class ProductPartResponse : BaseResponse
    {
        public int      CompanyId { get; set; }
        
        public int      ProductId { get; set; }

        public string   DisplayName { get; set; }

        public string   DisplayPartNumber { get; set; }

        /// <summary>
        /// Nullable, so a part may carry no sale price.
        /// </summary>
        public decimal? UnitSalePrice { get; set; }

        public string   SupplierInformation { get; set; }

        public int      QuantityOnHand { get; set; }
    }
}
