/*
 * Gives data access to product standard records through the shared generic repository base, with
 * no queries of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Standards;
using Sydabex.Entities.Standards;

namespace Sydabex.Data.Repositories.Standards;
internal class ProductStandardRepository : Repository<ProductStandard>, IProductStandardRepository
{
    public ProductStandardRepository(DatabaseContext context) : base(context)
    {
    }
}
