/*
 * Exposes one operation that takes token, domain, a required start date and an optional
 * CancellationToken, and returns no data.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IServiceAgreementService
    {
        Task UpdateServiceAgreementItemsAsync(string token, string domain, DateTime startSyncDate, CancellationToken cancellationToken = default);
    }
}
