/*
 * Exposes ClientServicePricing rows through the shared generic repository base, adding no queries
 * of its own.
 */
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Entities.Levels;
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Levels
{
    sealed class ClientServicePricingRepository : Repository<ClientServicePricing>, IClientServicePricingRepository
    {
        public ClientServicePricingRepository(DatabaseContext context) : base(context)
        {
        }
    }
}
