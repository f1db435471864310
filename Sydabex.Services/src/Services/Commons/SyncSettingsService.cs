namespace Sydabex.Services.Services.Commons
{
    using System.Threading.Tasks;
    using Sydabex.Core.Interfaces;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Services.Services.Commons.Interfaces;

    internal sealed class SyncSettingsService : ISyncSettingsService
    {
        private readonly IUnitOfWork _uow;
        private readonly ISydabexContext _sydabexContext;

        public SyncSettingsService(IUnitOfWork uow, ISydabexContext sydabexContext)
        {
            _uow = uow;
            _sydabexContext = sydabexContext;
        }

        /// <summary>
        /// Removes the per-table last-sync rows of the current company, so the next sync downloads
        /// every table in full. The "LastSyncOnUtc" row (the time shown to the user) is kept.
        /// </summary>
        public async Task ResetLastSyncAsync()
        {
            var syncSettings = await _uow.SyncSettingsRepository.GetCompanyTableSyncSettingsAsync(_sydabexContext.CompanyId);

            _uow.SyncSettingsRepository.RemoveRange(syncSettings);

            await _uow.CompleteAsync();
        }
    }
}
