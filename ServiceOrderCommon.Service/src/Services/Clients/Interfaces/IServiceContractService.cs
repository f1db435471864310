/*
 * Contract for fetching a ServiceContract by id and updating its PO balance.
 */
using ServiceOrderCommon.Domain.Models.Clients;

namespace ServiceOrderCommon.Service.Services.Clients.Interfaces;

public interface IServiceContractService
{
    Task<ServiceContract> GetServiceContractAsync(int serviceContractId);

    /// <summary>
    /// Both totals are nullable, so either the old or the new grand total may be absent.
    /// </summary>
    Task UpdateContractPOBalanceAsync(int serviceContractId, decimal? oldGrandTotal, decimal? grandTotal);
}
