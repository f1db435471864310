/*
 * Lists the name views of standard groups for the company in the current context. The company id
 * is read from ISydabexContext on each call and handed to the group repository, so the results
 * follow whichever company the context holds at that moment.
 */
namespace Sydabex.Services.Services.Standards
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Sydabex.Core.Interfaces;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Data.Views.Standards;
    using Sydabex.Services.Services.Standards.Interfaces;

    internal sealed class StandardGroupService : IStandardGroupService
    {
        private readonly IUnitOfWork _uow;
        private readonly ISydabexContext _sydabexContext;

        public StandardGroupService(IUnitOfWork uow, ISydabexContext sydabexContext)
        {
            _uow = uow;
            _sydabexContext = sydabexContext;
        }

        /// <summary>
        /// The standard groups of the current company.
        /// </summary>
        public async Task<List<StandardGroupNameView>> GetStandardGroupNameViewAsync()
        {
            return await _uow.StandardGroupRepository.GetStandardGroupNameViewAsync(_sydabexContext.CompanyId);
        }
    }
}
