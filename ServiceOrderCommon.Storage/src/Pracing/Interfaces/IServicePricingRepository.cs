/*
 * Adds to the shared int-keyed repository for ServicePricing two filter-driven lookups that return
 * a nullable pricing id, plus a yes-or-no check of one pricing id against a given date.
 */
using Sydabex.Core.Shared.Filters.Client;
using ServiceOrderCommon.Domain.Models.Pricing;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces
{
    public interface IServicePricingRepository : IBaseOrderRepository<ServicePricing>
    {
        Task<int?> GetCompanyActualServicePricingIdAsync(ServicePricingFilter filter);

        Task<int?> GetClientActualServicePricingIdAsync(ClientServicePricingFilter filter);

        /// <summary>
        /// The reference date is a parameter, so the caller decides which day counts as today.
        /// </summary>
        Task<bool> IsServicePricingActualAsync(int servicePricingId, DateTime today);
    }
}
