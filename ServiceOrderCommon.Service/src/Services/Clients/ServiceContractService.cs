/*
 * Reads service contracts and keeps a contract's PO balance in step when an order total charged
 * against it changes: the old total is credited back and the new total is debited.
 */
using System.Threading.Tasks;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;

namespace ServiceOrderCommon.Service.Services.Clients
{
    public class ServiceContractService : IServiceContractService
    {
        private readonly IOrderUnitOfWork _uow;

        public ServiceContractService(IOrderUnitOfWork uow)
        {
            _uow = uow;
        }

        public Task<ServiceContract> GetServiceContractAsync(int serviceContractId)
        {
            return _uow.ServiceContractRepository.FindAsync(serviceContractId);
        }

        /// <summary>
        /// The balance changes by oldGrandTotal minus grandTotal. For example, a balance of 1000
        /// with old 200 and new 300 ends at 900. A null old total means only a debit, and a null
        /// new total means only a credit.
        /// </summary>
        public async Task UpdateContractPOBalanceAsync(int serviceContractId, decimal? oldGrandTotal, decimal? grandTotal)
        {
            var serviceContract = await _uow.ServiceContractRepository.FindAsync(serviceContractId);

            if (oldGrandTotal is not null)
            {
                serviceContract.POBalance += oldGrandTotal.GetValueOrDefault();
            }

            if (grandTotal is not null)
            {
                serviceContract.POBalance -= grandTotal.GetValueOrDefault();
            }

            await _uow.CompleteAsync(false);
        }
    }
}
