/*
 * Contract returning a ClientVendor, where companyId may be omitted as null, and a client company
 * id for a vendor id.
 */
using ServiceOrderCommon.Domain.Models.Clients;

namespace ServiceOrderCommon.Service.Services.Clients.Interfaces;

public interface IClientVendorService
{
    Task<ClientVendor> GetOrCreateInternalVendorAsync(int? companyId = null);

    Task<int> GetClientCompanyIdAsync(int clientVendorId);
}
