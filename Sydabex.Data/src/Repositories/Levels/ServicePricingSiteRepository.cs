/*
 * Repository for ServicePricingSite entities that adds nothing beyond the base Repository over the
 * given context.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Entities.Price;

namespace Sydabex.Data.Repositories.Levels
{
    
    public class ServicePricingSiteRepository : Repository<ServicePricingSite>, IServicePricingSiteRepository
    {
        public ServicePricingSiteRepository(DatabaseContext context) : base(context)
        {
        }
    }
}
