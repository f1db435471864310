/*
 * Declares the contract for ServiceCharge entities, extending the generic repository with price
 * and edit views.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.ServiceCharges;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.ServiceCharges
{
    public interface IServiceChargeRepository : IRepository<ServiceCharge>
    {
        /// <summary>
        /// Both pricing ids are nullable, so a caller may pass either, both or neither, while
        /// companyId must always be given.
        /// </summary>
        Task<List<ServiceChargePriceView>> GetServiceChargePriceViewsAsync(int? clientServicePricingId, int? companyServicePricingId, int companyId);
        Task<ServiceChargeEditView> GetServiceChargeEditViewAsync(int serviceChargeId);
    }
}
