/*
 * Gives UncertaintyValue entities data access by closing the generic Repository base over that
 * type and exposing it through IUncertaintyValueRepository.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Sites;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Repositories.Sites
{
    internal sealed class UncertaintyValueRepository
        : Repository<UncertaintyValue>, IUncertaintyValueRepository
    {
        /// <summary>
        /// All behaviour is inherited; this constructor only hands the DatabaseContext on to
        /// Repository&lt;UncertaintyValue&gt;.
        /// </summary>
        public UncertaintyValueRepository(DatabaseContext context) : base(context) { }
    }
}
