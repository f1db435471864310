/*
 * Handles ClientsSynchronizationChanged events by asking the sync settings service to reset the
 * last-sync state. The event carries no data, so every event triggers the same single reset call.
 */
using Sydabex.Core.Events;
using Sydabex.Services.Events.Commons;
using Sydabex.Services.Services.Commons.Interfaces;
using System.Threading.Tasks;

namespace Sydabex.Services.Events.Consumers.Common
{
    internal sealed class CommonConsumer : IAsyncConsumer<ClientsSynchronizationChanged>
    {
        private readonly ISyncSettingsService _settingsService;

        public CommonConsumer(ISyncSettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public async Task HandleEventAsync(ClientsSynchronizationChanged eventMessage)
        {
            await _settingsService.ResetLastSyncAsync();
        }
    }
}
