/*
 * Gives data access to site environment records through the shared generic repository base, with
 * no queries of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Sites;

namespace Sydabex.Data.Repositories.Sites;

internal sealed class EnvironmentRepository : Repository<Entities.Sites.Environment>, IEnvironmentRepository
{
    public EnvironmentRepository(DatabaseContext context) : base(context)
    {
    }
}
