/*
 * Hands out stored order numbers per company through the unit of work's repository. Checking only
 * peeks, while fetching removes the found number and saves, so a fetched number is consumed.
 */
using System;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Services.Services.Orders
{
    internal sealed class OfflineOrderNumberService : IOfflineOrderNumberService
    {
        private readonly IUnitOfWork _uow;

        public OfflineOrderNumberService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task<bool> IsAvailableOrderNumberAsync(int companyId)
        {
            // Only reads; nothing is removed or saved here.
            return await _uow.OfflineOrderNumberRepository.GetOrderNumberAsync(companyId) != null;
        }

        public async Task<int?> GetOrderNumberAsync(int companyId)
        {
            var offlineOrderNumber =
                await _uow.OfflineOrderNumberRepository.GetOrderNumberAsync(companyId);
            if (offlineOrderNumber == null)
            {
                // A company with no stored number gets null rather than an exception.
                return null;
            }

            _uow.OfflineOrderNumberRepository.Remove(offlineOrderNumber);
            // Persists the removal before the number is returned.
            await _uow.CompleteAsync();

            return offlineOrderNumber.OrderNumber;
        }
    }
}
