/*
 * Declares specification data access, with only the members inherited from
 * IRepository<Specification>.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Standards;

namespace Sydabex.Data.Repositories.Interfaces.Standards
{
    public interface ISpecificationRepository : IRepository<Specification>
    {
    }
}
