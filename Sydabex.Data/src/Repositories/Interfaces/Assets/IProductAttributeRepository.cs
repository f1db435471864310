/*
 * Declares product attribute data access, with only the members inherited from
 * IRepository<ProductAttribute>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Products;

namespace Sydabex.Data.Repositories.Interfaces.Assets
{
    public interface IProductAttributeRepository : IRepository<ProductAttribute>
    {
    }
}
