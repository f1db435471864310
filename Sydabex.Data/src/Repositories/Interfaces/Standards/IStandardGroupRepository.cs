/*
 * Declares the contract for StandardGroup entities, adding a name-view query.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Standards;
using Sydabex.Entities.Standards;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Standards
{
    public interface IStandardGroupRepository : IRepository<StandardGroup>
    {
        /// <summary>
        /// Takes only a company id and returns a list of name views.
        /// </summary>
        Task<List<StandardGroupNameView>> GetStandardGroupNameViewAsync(int companyId);
    }
}
