/*
 * Gives data access to specification records through the shared generic repository base, with no
 * queries of its own.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Standards;
using Sydabex.Entities.Standards;

namespace Sydabex.Data.Repositories.Standards;
internal sealed class SpecificationRepository : Repository<Specification>, ISpecificationRepository
{
    public SpecificationRepository(DatabaseContext context) : base(context)
    {
    }
}
