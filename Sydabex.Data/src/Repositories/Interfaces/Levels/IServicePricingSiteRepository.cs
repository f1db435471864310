/*
 * Declares service pricing site data access, with only the members inherited from
 * IRepository<ServicePricingSite>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Repositories.Interfaces.Levels
{
    public interface IServicePricingSiteRepository : IRepository<ServicePricingSite>
    {
    }
}
