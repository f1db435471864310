/*
 * Declares one awaitable operation that receives a sequence of integer entity ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Storage
{
    public interface IRemoveServerDeletedEntities
    {
        Task RemoveServerDeletedAsync(IEnumerable<int> entityIds);
    }
}
