/*
 * Runs a full synchronization for one employee and company as a fixed sequence of sync modules.
 * The constructor builds every module from injected services, and all of them share one unit of
 * work and one queue manager. SyncAll picks a starting point from whether this is the first
 * attempt, opens a server-side session and starts two repeating timers that refresh session status
 * and the concurrent-session count. It then uploads local changes and downloads each module's data
 * in order, raising Syncing progress events. Before each download it recomputes the throttling
 * delay in Settings, and the count timer keeps that delay current between steps.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Sydabex.Authorization.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Logging;
using Sydabex.Core.Utils;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Services.Descriptors;
using Sydabex.Mobile.Synchronization.Services.Enums;
using Sydabex.Mobile.Synchronization.Services.Events;
using Sydabex.Mobile.Synchronization.Services.Queuing;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Services.SyncModules;
using Sydabex.Mobile.Synchronization.Services.SyncModules.Base;
using Sydabex.Mobile.Synchronization.Services.Utils;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Mobile.Synchronization.Storage.Views;
using Sydabex.Services.Services.Application.Interfaces;
using Timer = System.Timers.Timer;

namespace Sydabex.Mobile.Synchronization.Services.Managers
{
    internal sealed class SyncManager : ISyncManager
    {
        /// <summary>
        /// Raised through OnSyncing with a message and an optional progress position; SyncAll
        /// reports positions 0 to 16, matching TotalSyncSteps.
        /// </summary>
        public event EventHandler<SyncEventArgs> Syncing;

        /// <summary>
        /// The constructor only wraps the resolver call, so the logging utilities are resolved on
        /// first use rather than at construction.
        /// </summary>
        private Lazy<ILoggingUtils> LazyLoggingUtils { get; }
        private ILoggingUtils LoggingUtils => LazyLoggingUtils.Value;

        private readonly IAuthorizationService _authorizationService;
        private readonly ISynchronizationQueueManager _synchronizationQueueManager;
        private readonly ISyncService _syncService;
        private readonly ISyncSessionService _syncSessionService;
        private readonly ISyncModule _levelModule;
        private readonly ISyncModule _companyModule;
        private readonly ISyncModule _siteModule;
        private readonly ISyncModule _productModule;
        private readonly ISyncModule _standardModule;
        private readonly ISyncModule _scheduleModule;
        private readonly ISyncModule _commonModule;
        private readonly ISyncModule _assetModule;
        private readonly ISyncModule _orderModule;
        private readonly ISyncOrderNumbersModule _orderNumbersModule;
        private readonly ISyncModule _measurementModule;
        private readonly ISyncModule _syncDeleteModule;
        private readonly ISyncModule _syncNewModule;
        private readonly ISyncModule _syncModifiedModule;
        private readonly ISyncModule _syncDataReservationModule;
        private readonly ISyncModule _syncFinalModule;
        private readonly ISyncUnitOfWork _uow;

        /// <summary>
        /// Weight of the module currently downloading. CalculateAndUpdateThrottlingDelay sets it,
        /// and UpdateThrottlingDelay reuses it from the session-count timer so that later refreshes
        /// keep the same module's weight.
        /// </summary>
        private double _moduleWeight;

        /// <summary>
        /// Both timers are created anew on each SyncAll call by CreateSessionTimersAsync,
        /// overwriting these fields, and are stopped and disposed in SyncAll's finally block.
        /// </summary>
        private Timer _sessionCountTimer;
        private Timer _currentSessionUpdateTimer;

        /// <summary>
        /// Each module receives only the services it needs, plus the shared unit of work and queue
        /// manager; only five dependencies are kept as fields.
        /// </summary>
        public SyncManager(
            IAuthorizationService authorizationService, IAssetService assetService, ILevelService levelService, IScheduleService scheduleService,
            IOrderService orderService, IOfflineOrderNumberService serviceProviderService, IProductService productService,
            IMeasurementService measurementService, ICompanyService companyService, ICommonService commonService,
            ISiteService siteService, IStandardService standardService,
            ISyncMeasurementService syncMeasurementService, ISyncCompanyService syncCompanyService, ISyncOrderService syncOrderService,
            ISyncAssetService syncAssetService, ISynchronizationQueueManager synchronizationQueueManager, ISyncUnitOfWork uow,
            ISyncService syncService, ISyncSessionService syncSessionService, IDataReservationService dataReservationService, IServiceAgreementService serviceAgreementService,
            ISydabexContext sydabexContext)
        {
            LazyLoggingUtils = new Lazy<ILoggingUtils>(DependencyResolver.Resolve<ILoggingUtils>);

            _levelModule = new LevelModule(levelService, uow, synchronizationQueueManager);
            _orderModule = new OrderModule(orderService, uow, synchronizationQueueManager);
            _orderNumbersModule = new OrderNumbersModule(serviceProviderService, uow, sydabexContext, synchronizationQueueManager);
            _measurementModule = new MeasurementModule(measurementService, uow, synchronizationQueueManager);
            _companyModule = new CompanyModule(companyService, commonService, uow, synchronizationQueueManager);
            _assetModule = new AssetModule(standardService, assetService, uow, synchronizationQueueManager);
            _commonModule = new CommonModule(commonService, uow, synchronizationQueueManager);
            _siteModule = new SiteModule(siteService, uow, synchronizationQueueManager);
            _productModule = new ProductModule(productService, uow, synchronizationQueueManager);
            _standardModule = new StandardModule(standardService, uow, synchronizationQueueManager);
            _scheduleModule = new ScheduleModule(scheduleService, uow, assetService, synchronizationQueueManager);
            _syncDataReservationModule = new DataReservationModule(uow, dataReservationService, synchronizationQueueManager);
            _syncNewModule = new SyncNewModule(uow, syncOrderService, syncAssetService, syncCompanyService, syncMeasurementService, synchronizationQueueManager);
            _syncModifiedModule = new SyncModifiedModule(uow, orderService, companyService, measurementService, serviceAgreementService, assetService, synchronizationQueueManager);
            _syncDeleteModule = new SyncDeletedModule(uow, commonService, synchronizationQueueManager, sydabexContext);
            _syncFinalModule = new SyncFinalModule(uow, dataReservationService, synchronizationQueueManager);

            _authorizationService = authorizationService;
            _synchronizationQueueManager = synchronizationQueueManager;
            _syncService = syncService;
            _syncSessionService = syncSessionService;
            _uow = uow;
        }

        /// <summary>
        /// Exceptions from any step propagate to the caller. If one occurs, the timers are still
        /// stopped, but the session is not marked completed and the attempt flags and Settings are
        /// not updated. The same cancellation token flows to the server calls, the modules and the
        /// timers.
        /// </summary>
        public async Task SyncAll(string token, int companyId, int employeeId, string domain, int[] clientCompanyIds, CancellationToken cancellationToken = default)
        {
            var userService = DependencyResolver.Resolve<IUserService>();
            var isFirstSyncAttempt = await userService.GetIsFirstSynchronizationAttemptAsync(companyId, employeeId);

            // obtain server UTC date
            var startSyncDate = await _authorizationService.GetServerUtcNowAsync(domain, cancellationToken);

            // On a first attempt lastSyncOnUtc stays null, and the server start time is stored as
            // the last sync time before any data is fetched.
            DateTime? lastSyncOnUtc = null;
            if (isFirstSyncAttempt)
            {
                await _syncService.UpdateLastSyncOnUtcAsync(companyId, employeeId, startSyncDate);
            }
            else
            {
                lastSyncOnUtc = await _uow.SyncRepository.GetLastSyncOnUtcAsync(companyId, employeeId);
                // If no employee-level value exists, or it equals the default constant, the code
                // falls back to the company-wide last sync time.
                if (lastSyncOnUtc == null || lastSyncOnUtc == Constants.DefaultLastSyncOnUtc)
                {
                    lastSyncOnUtc = await _uow.SyncRepository.GetLastSyncOnUtcAsync(companyId);
                }
            }

            LoggingUtils.LogInfo(new string('-', 120));

            // The descriptor carries the dates, identity and client company ids to every module.
            // The same OnSyncing callback is also passed to each Sync call separately.
            var descriptor = new SyncModuleDescriptor(startSyncDate, lastSyncOnUtc)
            {
                OnSyncing = OnSyncing,
                CompanyId = companyId,
                EmployeeId = employeeId,
                Domain = domain,
                Token = token,
                ClientCompanyIds = clientCompanyIds
            };

            LoggingUtils.LogInfo("Synchronization Request model: " +
                                 $"{Environment.NewLine}CompanyId: {companyId}" +
                                 $"{Environment.NewLine}EmployeeId: {employeeId}" +
                                 $"{Environment.NewLine}Domain: {domain}" +
                                 $"{Environment.NewLine}StartSyncDate: {startSyncDate:s}" +
                                 $"{Environment.NewLine}LastSyncOnUtc: {lastSyncOnUtc:s}" +
                                 $"{Environment.NewLine}ClientCompanyIds: {JsonConvert.SerializeObject(clientCompanyIds)}");

            // RealStartSyncDate serves as the session key: it is stored in Settings and used to
            // start the session, by the status timer, and again to stop the session.
            Settings.SyncSessionId = descriptor.RealStartSyncDate;
            await _syncSessionService.StartSyncSessionAsync(descriptor.RealStartSyncDate, employeeId, descriptor.Token, cancellationToken);

            // Despite its name this call is synchronous; it creates and starts both timers before
            // the try block, so the finally block always has timers to stop.
            CreateSessionTimersAsync(descriptor.RealStartSyncDate, employeeId, descriptor.Token, cancellationToken);
            try
            {

            // Reservation, deletion and insertion of local changes run only after a previous sync;
            // a first attempt has no local work to send and skips straight to the downloads.
            if (!isFirstSyncAttempt)
            {
                OnSyncing("Data reservation...", 0);
                await _syncDataReservationModule.Sync(descriptor, OnSyncing, cancellationToken);

                OnSyncing("Deleting items...", 1);
                await _syncDeleteModule.Sync(descriptor, OnSyncing, cancellationToken);

                OnSyncing("Inserting items...", 2);
                await _syncNewModule.Sync(descriptor, OnSyncing, cancellationToken);
            }

            // obtain server UTC date after synchronization
            var updatedStartSyncDate = await _authorizationService.GetServerUtcNowAsync(domain, cancellationToken);
            descriptor.UpdateStartSyncDate(updatedStartSyncDate);

            // The listener must be running before the download modules start so that the queue
            // manager can process what they enqueue; it is stopped after the last download.
            _synchronizationQueueManager.StartListener(updatedStartSyncDate, isFirstSyncAttempt, cancellationToken);

            OnSyncing("Send modified records to server...", 3);
            // The ordinal passed to the descriptor matches the progress position just reported, so
            // each module knows its place in the sequence.
            descriptor.UpdateSynchronizingModuleOrdinalNumber(3);
            await _syncModifiedModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Common module data", 4);
            // Every download step follows the same order: refresh the concurrent-session count
            // from the server, recompute the throttling delay with this module's weight, set the
            // ordinal, then run the module.
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Common);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(4);
            await _commonModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Company module data", 5);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Company);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(5);
            await _companyModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Product module data", 6);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Product);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(6);
            await _productModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Site module data", 7);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Site);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(7);
            await _siteModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Level module data", 8);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Level);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(8);
            await _levelModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Standard module data", 9);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Standard);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(9);
            await _standardModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Asset module data", 10);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Asset);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(10);
            await _assetModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Schedule module data", 11);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Schedule);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(11);
            await _scheduleModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Order module data", 12);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Order);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(12);
            await _orderModule.Sync(descriptor, OnSyncing, cancellationToken);

            OnSyncing("Download Order Numbers", 13);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.OrderNumber);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(13);
            // The order-number step does not use the descriptor; it requests offline order numbers
            // based on how many remain stored locally.
            await GetOfflineNumbersAsync(token, companyId, domain, cancellationToken);

            OnSyncing("Download Measurement module data", 14);
            await UpdateSyncSessionCountAsync(descriptor.EmployeeId, descriptor.Token);
            CalculateAndUpdateThrottlingDelay(ModuleName.Measurement);

            descriptor.UpdateSynchronizingModuleOrdinalNumber(14);
            await _measurementModule.Sync(descriptor, OnSyncing, cancellationToken);

            // The listener is stopped after the last download. Awaiting InsertionProcessTask then
            // ensures all queued data has been written before the final module runs.
            _synchronizationQueueManager.StopListener();

            OnSyncing("All data was downloaded", 15);
            await _synchronizationQueueManager.InsertionProcessTask;

            OnSyncing("Finalizing synchronization", 16);
            await _syncFinalModule.Sync(descriptor, OnSyncing, cancellationToken);
            // LastSyncDate is set only when every step in the try block has completed.
            Settings.LastSyncDate = updatedStartSyncDate;
            }
            finally
            {
                // Timers are stopped whether the sync succeeds or throws.
                StopTimer(_currentSessionUpdateTimer);
                StopTimer(_sessionCountTimer);
            }

            // The session is reported as Completed only after a successful run, because an
            // exception leaves SyncAll before this line.
            await _syncSessionService.StopSyncSessionAsync(descriptor.RealStartSyncDate, employeeId, SyncSessionStatus.Completed, descriptor.Token, cancellationToken);

            // A finished full synchronization sets the full-attempt flag and clears the
            // partial-attempt flag.
            Settings.IsFullSynchronizationAttempt = true;
            Settings.IsPartialSynchronizationAttempt = false;

            if (isFirstSyncAttempt)
            {
                // The first-attempt flag is cleared only after a successful sync, so a failed
                // first sync is treated as a first attempt again next time.
                await userService.UpdateFirstSynchronizationAttemptAsync(companyId, employeeId, false);
            }
        }

        /// <summary>
        /// Counts the offline order numbers stored locally for the company and passes that count to
        /// the module with the connection details, so the module knows how many are left.
        /// </summary>
        private async Task GetOfflineNumbersAsync(string token, int companyId, string domain, CancellationToken cancellationToken = default)
        {
            var offlineOrdersLeft = await _uow.OfflineOrderNumberRepository.Source.CountAsync(item => item.CompanyId == companyId, cancellationToken);
            var taskData = new RequestOfflineNumbersDescriptor
            {
                OnSyncing = OnSyncing,
                Token = token,
                CompanyId = companyId,
                OrderNumbersLeft = offlineOrdersLeft,
                Domain = domain
            };

            await _orderNumbersModule.DownloadOfflineOrderNumbersAsync(taskData, OnSyncing, cancellationToken);
        }

        /// <summary>
        /// The single-argument overload is passed as the callback to the modules and reports a
        /// message without a progress position.
        /// </summary>
        private void OnSyncing(string message)
        {
            OnSyncing(message, null);
        }

        private void OnSyncing(string message, int? progressPosition)
        {
            var syncEventArgs = new SyncEventArgs(message, progressPosition);
            // With no subscribers the event is null and nothing is raised; handlers run
            // synchronously on the thread that reports progress.
            Syncing?.Invoke(this, syncEventArgs);
        }

        /// <summary>
        /// Checks each locally editable entity type in turn. Types implementing ILocallyAdded use
        /// the query that also covers locally added rows. The method returns true at the first type
        /// with pending work, and false when none has any or the type list is empty.
        /// </summary>
        public async Task<bool> IsUnsynchronizedChangesExistAsync()
        {
            var localyEditableEntityTypes = SyncUtil.GetLocalyEditableEntityTypes();

            foreach (var type in localyEditableEntityTypes)
            {
                var unsynchronizedWorkView = type.GetInterfaces().Contains(typeof(ILocallyAdded))
                    ? await _uow.SyncRepository.GetUnsynchronizedWorkViewWithLocallyAddedAsync(type)
                    : await _uow.SyncRepository.GetUnsynchronizedWorkViewAsync(type);

                if (unsynchronizedWorkView != null && unsynchronizedWorkView.IsUnsynchronizedWorkPresent())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Equals the highest progress position SyncAll reports (16, "Finalizing synchronization").
        /// </summary>
        public int TotalSyncSteps => 16;

        /// <summary>
        /// Errors are logged and swallowed, so a failed request leaves the previous SessionCount
        /// and ThrottlingConstant in Settings and does not stop the sync. This method is also
        /// called from the session-count timer.
        /// </summary>
        private async Task UpdateSyncSessionCountAsync(int employeeId, string token)
        {
            try
            {
                var session = await _syncSessionService.GetSyncSessionsCountAsync(employeeId, token);
                Settings.SessionCount = session.NumberOfActiveSessions;
                Settings.ThrottlingConstant = session.Throttling;
            }
            catch (Exception ex)
            {
                LoggingUtils.LogError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Called only from the status timer; failures are logged and swallowed so that a missed
        /// status update never reaches the timer thread.
        /// </summary>
        private async Task UpdateSyncSessionStatusAsync(DateTime sessionId, int employeeId, string token, CancellationToken cancellationToken)
        {
            try
            {
                await _syncSessionService.UpdateSessionsStatusAsync(sessionId, employeeId, token, cancellationToken);
            }
            catch (Exception ex)
            {
                LoggingUtils.LogError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Looks up the module's weight, keeps it for later timer refreshes, and combines it with
        /// the current session count and throttling constant to set the delay.
        /// </summary>
        private void CalculateAndUpdateThrottlingDelay(ModuleName moduleName)
        {
            _moduleWeight = ThrottleUtils.GetSyncModuleWeight(moduleName);
            Settings.ThrottlingDelay = ThrottleUtils.GetThrottlingDelay(Settings.SessionCount, Settings.ThrottlingConstant, _moduleWeight);
        }

        /// <summary>
        /// Recomputes the delay with the weight of the module currently downloading, using the
        /// session count and throttling constant the timer just refreshed.
        /// </summary>
        private void UpdateThrottlingDelay()
        {
            Settings.ThrottlingDelay = ThrottleUtils.GetThrottlingDelay(Settings.SessionCount, Settings.ThrottlingConstant, _moduleWeight);
        }

        /// <summary>
        /// Both timers start as soon as they are created. Their Elapsed handlers are async lambdas,
        /// so each tick runs on a timer thread. After cancellation, each handler stops its own
        /// timer on its next tick instead of making another server call.
        /// </summary>
        private void CreateSessionTimersAsync (DateTime sessionId, int employeeId, string token, CancellationToken cancellationToken)
        {
            // periodically update count of concurrent Syncronization sessions and update throttling delay
            _sessionCountTimer = CreateTimer(Constants.SessionCountTimerInterval);
            // periodically update current session status
            _currentSessionUpdateTimer = CreateTimer(Constants.SessionUpdateTimerInterval);

            // Handlers are attached after the timers start, which is harmless as long as the
            // intervals are longer than this setup takes.
            _currentSessionUpdateTimer.Elapsed += async (sender, e) =>
            {
                if(cancellationToken.IsCancellationRequested)
                {
                    StopTimer(_currentSessionUpdateTimer);
                    return;
                }
                await UpdateSyncSessionStatusAsync(sessionId, employeeId, token, cancellationToken);
            };

            // The count is refreshed before the delay is recomputed, so the new delay uses the
            // latest session count and throttling constant.
            _sessionCountTimer.Elapsed += async (sender, e) =>
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    StopTimer(_sessionCountTimer);
                    return;
                }
                await UpdateSyncSessionCountAsync(employeeId, token);
                UpdateThrottlingDelay();
            };
        }

        /// <summary>
        /// AutoReset makes the timer fire repeatedly at the interval, given in milliseconds, and
        /// Enabled starts it immediately.
        /// </summary>
        private static Timer CreateTimer(int interval)
        {
            return new Timer(interval)
            {
                AutoReset = true,
                Enabled = true
            };
        }

        private static void StopTimer(Timer timer)
        {
            // timer.Stop also sets timer status to Enabled = false
            timer.Stop();
            // Disposing after stopping releases the timer; the instance must not be restarted, and
            // SyncAll creates new timers on each run.
            timer.Dispose();
        }
    }
}
