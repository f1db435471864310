/*
 * Serves agreement item service plan views for one agreement and asset by handing each request to
 * the repository on the injected unit of work. The class adds no filtering, caching or checks of
 * its own, and callers depend on the interface below.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Agreements;

namespace Sydabex.Services.Agreements
{
    public class ServiceAgreementItemService : IServiceAgreementItemService
    {
        private readonly IUnitOfWork _uow;

        public ServiceAgreementItemService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns the repository's task directly instead of awaiting it, so no extra async state
        /// machine is created here.
        /// </summary>
        public Task<List<AgreementItemServicePlanView>> GetAgreementItemServicePlanViewsAsync(int serviceAgreementId, int assetId)
        {
            return _uow.ServiceAgreementItemRepository.GetAgreementItemServicePlanViewsAsync(serviceAgreementId, assetId);
        }
    }

    public interface IServiceAgreementItemService
    {
        Task<List<AgreementItemServicePlanView>> GetAgreementItemServicePlanViewsAsync(
            int serviceAgreementId,
            int assetId);
    }
}
