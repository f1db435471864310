/*
 * Declares environment data access, with only the members inherited from IRepository<Environment>.
 */
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Interfaces.Sites
{
    public interface IEnvironmentRepository : IRepository<Entities.Sites.Environment>
    {
    }
}
