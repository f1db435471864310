/*
 * Fetches the authorized Sop for a document number and company by passing both to the Sop
 * repository, filling in the current context's company when the caller gives none; what counts as
 * authorized is decided in the repository, not here.
 */
namespace Sydabex.Services.Services.Sop
{
    using System.Threading.Tasks;
    using Sydabex.Core.Interfaces;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Services.Services.Sop.Interfaces;

    internal sealed class SopService : ISopService
    {
        private readonly IUnitOfWork _uow;
        private readonly ISydabexContext _sydabexContext;

        public SopService(IUnitOfWork uow, ISydabexContext sydabexContext)
        {
            _uow = uow;
            _sydabexContext = sydabexContext;
        }

        /// <summary>
        /// Without a company id the current company is used.
        /// </summary>
        public async Task<Sydabex.Entities.Assets.Sop> GetAuthorizedSopAsync(string documentNumber, int? companyId = null)
        {
            return await _uow.SopRepository.GetAuthorizedSopAsync(documentNumber, companyId ?? _sydabexContext.CompanyId);
        }
    }
}
