/*
 * Contract that returns a ServiceProvider for a company id, getting or creating one.
 */
using ServiceOrderCommon.Domain.Models.Services;

namespace ServiceOrderCommon.Service.Services.Services.Interfaces;

public interface IServiceProviderService
{
    Task<ServiceProvider> GetOrCreateServiceProviderAsync(int companyId);
}
