/*
 * Declares a single call that takes a token, a domain, a startSyncDate and an employeeId, and
 * resolves to a plain list of DataCollisionResponse with no RestResponse wrapper.
 */
using Sydabex.Sync.Models.Responses.Commons;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces
{
    public interface IDataCollisionService
    {
        Task<List<DataCollisionResponse>> GetDataCollisionsAsync(string token, string domain, System.DateTime startSyncDate, int employeeId, CancellationToken cancellationToken = default);
    }
}
