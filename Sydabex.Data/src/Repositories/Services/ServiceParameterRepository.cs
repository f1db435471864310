/*
 * Gives ServiceParameter entities the generic Repository base behaviour under
 * IServiceParameterRepository, adding no members of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Entities.Levels;

namespace Sydabex.Data.Repositories.Services
{
    internal sealed class ServiceParameterRepository : Repository<ServiceParameter>, IServiceParameterRepository
    {
        /// <summary>
        /// The context goes straight to the base class; this class keeps no state.
        /// </summary>
        public ServiceParameterRepository(DatabaseContext context) 
            : base(context)
        {

        }
    }
}
