/*
 * Relates a product id to a category id, an optional parent category id and a root category id,
 * with no behaviour of its own.
 */
namespace Sydabex.Core.Shared.Models.Catalog
{
    public sealed class ProductCategoryView
    {
        public int ProductId { get; set; }

        public int CategoryId { get; set; }

        public int? ParentCategoryId { get; set; }

        public int RootCategoryId { get; set; }
    }
}
