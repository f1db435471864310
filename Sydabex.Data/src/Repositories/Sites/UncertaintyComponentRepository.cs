/*
 * Gives UncertaintyComponent entities data access by closing the generic Repository base over that
 * type and exposing it through IUncertaintyComponentRepository.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Sites;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Repositories.Sites
{
    /// <summary>
    /// Being internal, the class can only be named inside this assembly, so outside code works with
    /// it through the interface.
    /// </summary>
    internal sealed class UncertaintyComponentRepository
        : Repository<UncertaintyComponent>, IUncertaintyComponentRepository
    {
        public UncertaintyComponentRepository(DatabaseContext context) : base(context) { }
    }
}
