/*
 * Resets the stored last synchronization state; the call takes no arguments.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Commons.Interfaces
{
    public interface ISyncSettingsService
    {
        Task ResetLastSyncAsync();
    }
}
