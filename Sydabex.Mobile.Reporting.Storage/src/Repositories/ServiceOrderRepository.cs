/*
 * Looks up which service order a service order item belongs to, reaching the item table through
 * the reporting unit of work rather than through a context of its own.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using Sydabex.Mobile.Reporting.Storage.Persistance.Uow;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;

// ReSharper disable once CheckNamespace
namespace Sydabex.Mobile.Reporting.Storage.Repositories
{
    internal class ServiceOrderRepository : IServiceOrderRepository
    {
        private readonly IReportingUnitOfWork _uow;
        
        public ServiceOrderRepository(IReportingUnitOfWork uow) 
        {
            _uow = uow;
        }

        /// <summary>
        /// Only ServiceOrderId is selected, and an unknown item id yields 0 rather than an
        /// exception.
        /// </summary>
        public async Task<int> GetServiceOrderIdByItemAsync(int serviceOrderItemId)
        {
            return await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.ServiceOrderId)
                .FirstOrDefaultAsync();
        }
    }
}
