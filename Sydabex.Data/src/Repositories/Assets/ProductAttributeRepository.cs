using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Entities.Products;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// class <c>ProductAttributeRepository</c> models the respository for the Product Attribute entity.
    /// </summary>
    internal class ProductAttributeRepository : Repository<ProductAttribute>, IProductAttributeRepository
    {
        /// <summary>
        /// Adds no queries of its own. All access to product attributes goes through the base
        /// repository built on the context.
        /// </summary>
        public ProductAttributeRepository(DatabaseContext context) : base(context)
        {
        }   
    }
}
