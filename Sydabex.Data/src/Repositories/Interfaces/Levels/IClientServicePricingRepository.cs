/*
 * Declares client service pricing data access, with only the members inherited from
 * IRepository<ClientServicePricing>.
 */
using Sydabex.Entities.Levels;
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Interfaces.Levels
{
    public interface IClientServicePricingRepository : IRepository<ClientServicePricing>
    {
    }
}
