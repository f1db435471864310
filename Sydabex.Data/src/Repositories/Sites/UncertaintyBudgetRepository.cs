/*
 * Gives UncertaintyBudget entities data access by closing the generic Repository base over that
 * type and exposing it through IUncertaintyBudgetRepository.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Sites;
using Sydabex.Entities.Sites;

namespace Sydabex.Data.Repositories.Sites
{
    internal sealed class UncertaintyBudgetRepository
        : Repository<UncertaintyBudget>, IUncertaintyBudgetRepository
    {
        /// <summary>
        /// Adds no members of its own; it only passes the DatabaseContext to the base repository.
        /// </summary>
        public UncertaintyBudgetRepository(DatabaseContext context) : base(context) { }
    }
}
