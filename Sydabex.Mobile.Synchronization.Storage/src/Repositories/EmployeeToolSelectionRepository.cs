/*
 * Reads employee tool selections from the synchronization context and picks which ones to upload;
 * other queries and writes come from the base repository.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using System.Linq;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories;

internal sealed class EmployeeToolSelectionRepository : SyncNewRepository<EmployeeToolSelection>,
    IEmployeeToolSelectionRepository
{
    /// <summary>
    /// The context is scoped in the container, so this repository shares it with the unit of work
    /// resolved in the same scope.
    /// </summary>
    public EmployeeToolSelectionRepository(SynchronizationContext context)
        : base(context) { }

    /// <summary>
    /// Both filters run as one database query; when nothing matches, the result is an empty array
    /// rather than null.
    /// </summary>
    public Task<EmployeeToolSelection[]> GetNewRecordsToSyncAsync()
    {
        // Only locally added rows are sent, and Confirmation-scope selections are held back even
        // when locally added.
        return Source.Where(item => item.IsLocallyAdded)
            .Where(item => item.SelectionScope != RuleSelectionScope.Confirmation).ToArrayAsync();
    }
}
