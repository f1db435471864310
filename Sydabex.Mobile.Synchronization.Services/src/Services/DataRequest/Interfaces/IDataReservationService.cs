/*
 * Declares three data reservation calls, for measurement forms, for service orders and for
 * deletion. All three take the same token, domain, startSyncDate and employeeId and complete with
 * no result, so callers see only completion, fault or cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IDataReservationService
    {
        Task UpdateMeasurementFormDataReservationAsync(string token, string domain, DateTime startSyncDate, int employeeId, CancellationToken cancellationToken = default); 
        Task UpdateServiceOrderDataReservationAsync(string token, string domain, DateTime startSyncDate, int employeeId, CancellationToken cancellationToken = default);
        Task DeleteDataReservationAsync(string token, string domain, DateTime startSyncDate, int employeeId, CancellationToken cancellationToken = default);
    }
}
