using System;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Storage.Repositories.Clients.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrder.Storage.Repositories.Clients
{
    /// <summary>
    /// Repositorio para contratos
    /// </summary>
    public class ServiceContractRepository :
        BaseOrderRepository<ServiceContract>,
        IServiceContractRepository
    {
        public ServiceContractRepository(OrderDbContext context)
            : base(context)
        {
            //empty
        }

        public async Task<ServiceContract> GetFirstActiveServiceContractAsync(int clientVendorId)
        {
            // Contracts with no end date or one ending today or later count as active. When
            // several are active, the latest begin date wins, and ties go to the most recently
            // created (highest id).
            var result = await Source.Where(item => item.ClientId == clientVendorId)
                .Where(item => item.EndDate == null || item.EndDate >= DateTime.Today)
                .OrderByDescending(item => item.BeginDate)
                .ThenByDescending(item => item.Id)
                .FirstOrDefaultAsync();

            return result;
        }

        public async Task<int> GetPaymentDueGracePeriodAsync(int serviceContractId)
        {
            // A contract grace period of -1 means "inherit": the vendor company's period is used
            // instead, so 5 stays 5 but -1 takes the company's value. FirstAsync throws when no
            // contract has this id.
            var result = await Source
                .Where(item => item.Id == serviceContractId)
                .Select(item => item.GracePeriod != -1 ? item.GracePeriod : item.ClientVendor.VendorCompany.GracePeriod)
                .FirstAsync();

            return result;
        }
    }
}
