/*
 * Declares product part data access, with only the members inherited from
 * IRepository<ProductPart>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Products;

namespace Sydabex.Data.Repositories.Interfaces.Products
{
    public interface IProductPartRepository : IRepository<ProductPart>
    {
    }
}
