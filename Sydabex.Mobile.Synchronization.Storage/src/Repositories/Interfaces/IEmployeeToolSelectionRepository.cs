/*
 * Declares the storage contract for employee tool selections, adding one query to the shared
 * synchronization repository.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces
{
    public interface IEmployeeToolSelectionRepository : ISynchronizationRepository<EmployeeToolSelection>
    {
        /// <summary>
        /// The result is an array of whole records, not ids.
        /// </summary>
        Task<EmployeeToolSelection[]> GetNewRecordsToSyncAsync();
    }
}
