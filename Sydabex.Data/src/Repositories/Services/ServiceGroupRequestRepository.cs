/*
 * Gives ServiceGroupRequest entities the generic Repository base behaviour under
 * IServiceGroupRequestRepository, adding no members of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Services
{
    internal sealed class ServiceGroupRequestRepository : Repository<ServiceGroupRequest>, IServiceGroupRequestRepository
    {
        /// <summary>
        /// The context goes straight to the base class; this class keeps no state.
        /// </summary>
        public ServiceGroupRequestRepository(DatabaseContext context) 
            : base(context)
        {

        }
    }
}
