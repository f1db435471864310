/*
 * Exposes ProductPart entities through the base repository's generic data access behind
 * IProductPartRepository, with no extra queries.
 */
#region Usings

using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Products;
using Sydabex.Entities.Products;

#endregion

namespace Sydabex.Data.Repositories.Products
{
    internal sealed class ProductPartRepository : Persistence.BaseRepository.Repository<ProductPart>, IProductPartRepository
    {
        public ProductPartRepository(DatabaseContext context) : base(context)
        {
        }
    }
}
