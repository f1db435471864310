/*
 * Runs the service-order synchronization screen and reports how each run went. Commands and the
 * background start path go through an optional new-client-company check and an active-session
 * check before SyncServiceOrderAsync runs ISyncManager.SyncAll on a worker task. While it runs,
 * Syncing events and MessagingCenter messages update the bindable progress, log and status
 * properties. A cancellation token source created for each run is shared by the cancel path, the
 * error handlers and the completion step, and is disposed and nulled when the run ends. Subscribe
 * and UnSubscribe must stay paired, because the save-error and sync-type messages restart the flow
 * as a full or partial retry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sydabex.Core;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Data.Views.Employees;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Eventing.Synchronization.Messages;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Clients;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services.Events;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Interfaces;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Views;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Commons.Interfaces;
using Sydabex.Services.Services.Companies.Interfaces;
using ICompanyService = Sydabex.Services.Services.Companies.Interfaces.ICompanyService;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels
{
    /// <summary>
    /// Synchronize service order v _view model.
    /// </summary>
    public class SyncServiceOrderViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Error texts from PartialSyncErrorOccured messages for the current run. The list is
        /// cleared at sync start, on cancel and before each retry. It ends up in the completion log
        /// and in the text copied to the clipboard.
        /// </summary>
        private readonly List<string> _synchronizeErrorLogCollection = new List<string>();
        private SydabexCommand _cancelCommand;
        private SydabexCommand _syncServiceOrderCommand;
        /// <summary>
        /// Backing field for ProgressPosition. SyncService_Synced sets it to the Syncing event's
        /// step index divided by _syncModulesCount.
        /// </summary>
        private float _progressPosition;
        private bool _showSynchronizationLog;
        private ObservableCollection<string> _synchronizeLogCollection;
        private string _synchronizeResultText;
        private string _dataCollisionInfo;
        private string _logText;
        private bool _isSyncedSuccess;
        private bool _isSyncErrorExist;
        private bool _synchronizationProcessing;
        private bool _synchronizationDownloadDone;
        private SydabexCommand _scheduleSynchronizationCommand;
        /// <summary>
        /// Created at the start of each SyncAll run and disposed and set to null in that run's
        /// finally block. Handlers that can run outside a sync check it for null before use.
        /// </summary>
        private CancellationTokenSource _synchronizationCancellationTokenSource;
        /// <summary>
        /// Attaches the Syncing event through Rx. It is set when a run starts and disposed during
        /// completion, which detaches the handler from the sync manager.
        /// </summary>
        private IDisposable _syncServiceEventSubscription;
        private string _backButtonTitle;
        private SydabexCommand _selectCompaniesCommand;
        /// <summary>
        /// Backing field for the saved-records progress, which the SyncRecordsSaved handler
        /// computes as module order divided by _syncModulesCount.
        /// </summary>
        private float _saveDownloadedProgressPosition;
        /// <summary>
        /// Taken from ISyncManager.TotalSyncSteps at each run. It is the divisor for both progress
        /// fractions and the reference for detecting the download-done step.
        /// </summary>
        private int _syncModulesCount;
        private SydabexCommand _copyTextCommand;

        #endregion

        #region Properties

        public string ErrorString { get; set; }

        public bool IsError { get; set; }

        /// <summary>
        /// PrepareUiBeforeSynchronization replaces this with a new empty collection at each run, so
        /// bindings see the whole collection change rather than item removals.
        /// </summary>
        public ObservableCollection<string> SynchronizeLogCollection
        {
            set
            {
                _synchronizeLogCollection = value;
                OnPropertyChanged();
            }
            get => _synchronizeLogCollection;
        }

        /// <summary>
        /// Gets or sets the synchronize result text.
        /// </summary>
        /// <value>The synchronize result text.</value>
        public string SynchronizeResultText
        {
            set
            {
                _synchronizeResultText = value;
                OnPropertyChanged();
            }
            get => _synchronizeResultText;
        }

        /// <summary>
        /// Filled by ComposeDataCollisionMessage only when the server reports collisions. It is
        /// appended to the completion log and begins the copied clipboard text.
        /// </summary>
        public string DataCollisionInfo
        {
            set
            {
                _dataCollisionInfo = value;
                OnPropertyChanged();
            }
            get => _dataCollisionInfo;
        }

        /// <summary>
        /// Gets or sets the synchronize status info.
        /// </summary>
        /// <value>The synchronize status info.</value>
        public string LogText
        {
            set
            {
                _logText = value;
                OnPropertyChanged();
            }
            get => _logText;
        }

        public bool IsSyncedSuccess
        {
            set
            {
                _isSyncedSuccess = value;
                OnPropertyChanged();
            }
            get => _isSyncedSuccess;
        }

        public bool IsSyncErrorExist
        {
            set
            {
                _isSyncErrorExist = value;
                OnPropertyChanged();
            }
            get => _isSyncErrorExist;
        }

        /// <summary>
        /// True from UI preparation until RefreshSynchronizationCompletitionUi. CopyTextCommand's
        /// can-execute check reads this value.
        /// </summary>
        public bool SynchronizationProcessing
        {
            get => _synchronizationProcessing;
            set
            {
                _synchronizationProcessing = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set true when a Syncing event reports the step just before the last one. It is reset to
        /// false both when a run starts and when it completes.
        /// </summary>
        public bool SynchronizationDownloadDone
        {
            get => _synchronizationDownloadDone;
            set
            {
                _synchronizationDownloadDone = value;
                OnPropertyChanged();
            }
        }

        public string BackButtonTitle
        {
            set
            {
                _backButtonTitle = value;
                OnPropertyChanged();
            }
            // With no title assigned, the getter falls back to the Cancel caption. A run sets
            // Cancel explicitly, and completion switches it to Close.
            get => _backButtonTitle ?? Resources.Common_Cancel;
        }

        /// <summary>
        /// Gets or sets the progress position.
        /// </summary>
        /// <value>The progress position.</value>
        public float ProgressPosition
        {
            set
            {
                _progressPosition = value;
                OnPropertyChanged();
            }
            get => _progressPosition;
        }

        public float SaveDownloadedProgressPosition
        {
            set
            {
                _saveDownloadedProgressPosition = value;
                OnPropertyChanged();
            }
            get => _saveDownloadedProgressPosition;
        }

        /// <summary>
        /// Gets or sets synchronize log.
        /// </summary>
        /// <value>The synchronize log.</value>
        public bool ShowSynchronizationLog
        {
            set
            {
                _showSynchronizationLog = value;
                OnPropertyChanged();
            }
            get => _showSynchronizationLog;
        }

        /// <summary>
        /// Starts at 350 and is set to 750 when a synchronization starts, presumably so the wider
        /// log fits.
        /// </summary>
        private int _width = 350;

        public int Width
        {
            set
            {
                _width = value;
                OnPropertyChanged();
            }
            get => _width;
        }

        #endregion

        #region Initializers

        /// <inheritdoc />
        public override async Task InitializeAsync(INavigationData navigationData)
        {
            await base.InitializeAsync(navigationData);

            // The navigation data carries the screen's model. Its ExecutedFromBackground flag
            // decides whether the screen starts a synchronization by itself on opening.
            var syncServiceModel
                = navigationData.GetDataOfType<SyncServiceOrderViewNavigationModel>();

            // The partial-attempt flag is cleared each time the screen initializes, before any
            // automatic start.
            Settings.IsPartialSynchronizationAttempt = false;
            if (syncServiceModel.ExecutedFromBackground)
            {
                // The automatic start is moved to a background task and then back to the main
                // thread, so InitializeAsync returns without waiting for it. The branch logic
                // matches SyncServiceOrderCommand.
                ExecuteInBackgroundTask(async () =>
                {
                    InvokeOnMainThread(async () =>
                    {
                        await ExecuteAsync(async () =>
                        {
                            if (App.IsServiceProvider)
                            {
                                await CheckForNewCompanyWithAssignedOrders();
                            }
                            else
                            {
                                await CheckActiveSyncSessionAsync(Settings.IsSingleSignOnAvailable
                                    ? Settings.AccessToken
                                    : App.AuthToken.ToString());
                            }
                        });
                        // This is sent once the start flow returns. When that flow only pushed a
                        // confirmation or company popup, the message goes out before SyncAll has
                        // started.
                        MessagingCenter.Send<BaseViewModel, object>(this,
                            MessagingEnum.ScheduledSynchronizationDue.ToString("G"), null);
                    });
                });
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// The current popup is closed before navigating to the client manager screen.
        /// </summary>
        public SydabexCommand SelectCompaniesCommand => _selectCompaniesCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await NavigationService.PopPopupAsync(true);
                await NavigationService.NavigateToAsync<ClientManagerViewModel>();
            });
        });

        /// <summary>
        /// Builds the clipboard text from DataCollisionInfo plus the partial-save errors, with the
        /// errors prefixed by the domain on its own line and the partial-sync message. For example,
        /// errors A, B, A are joined as "A, B" after Distinct. With no errors, the text is
        /// DataCollisionInfo followed by a space. The command is disabled while a sync is
        /// processing.
        /// </summary>
        public SydabexCommand CopyTextCommand => _copyTextCommand ??= new SydabexCommand(async () =>
        {
            var errorCollection = string.Empty;
            if (_synchronizeErrorLogCollection.IsAny())
            {
                errorCollection = App.CurrentDomain + Environment.NewLine +
                                  Resources.Synchronization_PartialSynchronizationLogMessage + " " +
                                  string.Join(", ", _synchronizeErrorLogCollection.Distinct());
            }

            await Clipboard.SetTextAsync(DataCollisionInfo + " " + errorCollection);
        }, () => !SynchronizationProcessing);

        /// <summary>
        /// Service providers go through the new-company check first. When no new companies exist,
        /// that check ends in the same session check other users reach directly. The token is the
        /// SSO access token when single sign-on is available, otherwise the auth GUID as a string.
        /// </summary>
        public SydabexCommand SyncServiceOrderCommand => _syncServiceOrderCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                if (App.IsServiceProvider)
                {
                    await CheckForNewCompanyWithAssignedOrders();
                }
                else
                {
                    await CheckActiveSyncSessionAsync(Settings.IsSingleSignOnAvailable
                        ? Settings.AccessToken
                        : App.AuthToken.ToString());
                }
            });
        });

        public SydabexCommand ScheduleSynchronizationCommand => _scheduleSynchronizationCommand ??=
            new SydabexCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    await NavigationService.PushPopupAsync<ScheduledSynchronizationViewModel>();
                }, false, true);
            });

        /// <summary>
        /// The two ExecuteAsync flags here differ from those used by the other commands.
        /// </summary>
        public SydabexCommand CancelCommand => _cancelCommand ??=
            new SydabexCommand(async () =>
            {
                await ExecuteAsync(async () =>
                {
                    await CancelAsync();
                }, true, true);
            });

        /// <summary>
        /// Settings.IsSynchronizationProcessing decides whether a run is active. During a run, the
        /// user must confirm before anything happens. On accept, the token is cancelled and the
        /// session interrupted, which also sets IsSyncedSuccess to false. ServiceOrdersUpdated is
        /// then broadcast with that false value and the popup closes. With no run active, the last
        /// run's result is broadcast and the popup closes at once.
        /// </summary>
        private async Task CancelAsync()
        {
            if (Settings.IsSynchronizationProcessing)
            {
                var viewModel = new AlertViewNavigationModel()
                {
                    Message = Resources.Synchronization_CancelConfirmation,
                    IsConfirmationAlert = true,
                    AcceptDelegate = async () =>
                    {
                        await StopSynchronizationProcessAsync();
                        PrepareDataForCancelSynchronization();
                        await NavigationService.PopPopupAsync(true);
                    }
                };
                await NavigationService.PushPopupAsync<AlertViewModel>(viewModel);
            }
            else
            {
                PrepareDataForCancelSynchronization();
                await NavigationService.PopPopupAsync(true);
            }
        }

        /// <summary>
        /// Queries how many sync sessions are active and stores the count and throttling value in
        /// Settings. With one or more active sessions, the sync starts only if the user chooses
        /// Proceed in the confirmation. With zero, it starts directly. The token is used only for
        /// this query, and SyncServiceOrderAsync reads credentials again by itself.
        /// </summary>
        private async Task CheckActiveSyncSessionAsync(string token)
        {
            // When offline, the user gets an alert and the server is not queried.
            if (Connectivity.NetworkAccess == NetworkAccess.None)
            {
                await NavigationService.AlertAsync(Resources.Common_PleaseCheckInternetConnection);
                return;
            }

            var syncSessionService = DependencyResolver.Resolve<ISyncSessionService>();

            var syncSessionInfo
                = await syncSessionService.GetSyncSessionsCountAsync(App.CurrentEmployeeId, token);
            Settings.SessionCount = syncSessionInfo.NumberOfActiveSessions;
            Settings.ThrottlingConstant = syncSessionInfo.Throttling;

            if (syncSessionInfo.NumberOfActiveSessions >= 1)
            {
                var message = string.Format(Resources.Synchronization_SyncSessions,
                    syncSessionInfo.NumberOfActiveSessions);
                var viewModel = new AlertViewNavigationModel()
                {
                    Message = message,
                    Title = Resources.Common_Alert,
                    AcceptTitle = Resources.Common_Proceed,
                    DismissTitle = Resources.Common_Cancel,
                    IsConfirmationAlert = true,
                    AcceptDelegate = async () =>
                    {
                        await SyncServiceOrderAsync();
                    }
                };

                await NavigationService.PushPopupAsync<AlertViewModel>(viewModel);
            }
            else
            {
                await SyncServiceOrderAsync();
            }
        }

        /// <summary>
        /// Runs one full synchronization pass. It validates connectivity and credentials, resets
        /// the UI, subscribes to progress, loads the company IDs and calls SyncAll on a worker. On
        /// success it checks data collisions and clears the server-side sync requirement. Each
        /// outcome, including a rethrow, ends in the finally block, which writes completion data
        /// and releases the token source.
        /// </summary>
        private async Task SyncServiceOrderAsync()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.None)
            {
                await NavigationService.AlertAsync(Resources.Common_PleaseCheckInternetConnection);
                return;
            }

            // With single sign-on, an empty access token means no usable login. Otherwise an empty
            // auth GUID does. Either case asks the user to re-authenticate and stops.
            if (Settings.IsSingleSignOnAvailable
                    ? Settings.AccessToken == string.Empty
                    : App.AuthToken == Guid.Empty)
            {
                await NavigationService.AlertAsync(Resources.Common_ReAuthenticate);
                return;
            }

            var syncService = DependencyResolver.Resolve<ISyncManager>();
            _syncModulesCount = syncService.TotalSyncSteps;
            var synchronizationStartedOn = DateTime.Now;
            // The caller's context is captured so that ObserveOn can post Syncing events, raised
            // on the Task.Run worker, back to it.
            var uiContext = SynchronizationContext.Current;

            PrepareUiBeforeSynchronization(syncService.TotalSyncSteps);
            // Progress subscription happens before SyncAll starts, so early Syncing events are not
            // missed.
            PrepareDataForSynchronization(uiContext, syncService);

            var clientCompanyIds = await GetClientCompanyIdsToSynchronizeAsync();

            try
            {
                // The same token goes to SyncAll and to Task.Run. If it is cancelled before the
                // worker starts, the task is cancelled and awaiting it throws
                // OperationCanceledException.
                _synchronizationCancellationTokenSource = new CancellationTokenSource();
                await Task.Run(() => syncService.SyncAll(
                    Settings.IsSingleSignOnAvailable ? Settings.AccessToken : App.AuthToken.ToString(),
                    App.CurrentCompanyId,
                    App.CurrentEmployeeId,
                    Settings.IsSingleSignOnAvailable ? Settings.SyncApiHost : App.CurrentDomain,
                    clientCompanyIds.ToArray(), _synchronizationCancellationTokenSource.Token),
                    _synchronizationCancellationTokenSource.Token);
                // Success is set only after SyncAll returns without throwing. Every failure path
                // leaves it false.
                IsSyncedSuccess = true;

                // The collision query uses the stored last sync date as its start point and is
                // skipped when no date is stored.
                if (Settings.LastSyncDate.HasValue)
                {
                    await ComposeDataCollisionMessage(Settings.LastSyncDate ?? DateTime.Now,
                        _synchronizationCancellationTokenSource.Token);
                }

                // The server-side sync requirement is cleared only on the success path.
                await ResetSynchronizationRequirementAsync();
            }
            catch (OperationCanceledException ex)
            {
                // When this run's token was never cancelled, the cancellation came from another
                // token, and the user is told the server is busy. A cancel requested through this
                // view model stays silent. In both cases the session is marked interrupted and the
                // run counts as failed.
                if (!_synchronizationCancellationTokenSource.IsCancellationRequested)
                {
                    LoggingUtils.LogError(ex, ex.Message);
                    await NavigationService.AlertAsync(Resources.Synchronization_ServerIsBusy);
                }

                await InterruptSyncSessionAsync();
                IsSyncedSuccess = false;
            }
            catch (SyncException ex)
            {
                // Cancels the token, interrupts the session when online, then shows the exception
                // message as is.
                await StopSynchronizationProcessAsync();
                LoggingUtils.LogError(ex, ex.Message);
                await NavigationService.AlertAsync(ex.Message);
            }
            catch (HttpRequestException ex)
            {
                await StopSynchronizationProcessAsync();
                LoggingUtils.LogError(ex, ex.Message);
                // The HTTP error message is inserted into the broken-synchronization format
                // string.
                await NavigationService.AlertAsync(string.Format(
                    Resources.Synchronization_SynchronizationIsBroken, ex.Message));
            }
            catch (Exception ex)
            {
                await StopSynchronizationProcessAsync();
                LoggingUtils.LogError(ex, ex.Message);
                // Any other exception is reported as lost connectivity when the network is gone.
                // Otherwise it is rethrown to the ExecuteAsync caller after the finally block
                // runs.
                if (Connectivity.NetworkAccess == NetworkAccess.None)
                {
                    await NavigationService.AlertAsync(Resources.Common_InternetConnectionLost);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Completion must run before disposal, and the field is nulled so later cancel and
                // error handlers see that no run is active.
                await ManageSynchronizationCompletionAsync(synchronizationStartedOn);
                _synchronizationCancellationTokenSource.Dispose();
                _synchronizationCancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Marks the session stored in Settings.SyncSessionId as Interrupted for the current
        /// employee.
        /// </summary>
        private static async Task InterruptSyncSessionAsync()
        {
            var syncSessionService = DependencyResolver.Resolve<ISyncSessionService>();
            await syncSessionService.StopSyncSessionAsync(
                Settings.SyncSessionId, App.CurrentEmployeeId, SyncSessionStatus.Interrupted,
                App.AuthToken.ToString());
        }

        /// <summary>
        /// Tells the user service the current employee no longer needs a synchronization. It is
        /// called only after a successful run.
        /// </summary>
        private static async Task ResetSynchronizationRequirementAsync()
        {
            var userService = DependencyResolver.Resolve<IUserService>();
            await userService.ResetSynchronizationRequirementAsync(App.CurrentEmployeeId);
        }

        /// <summary>
        /// Resets progress, errors, result text and log for a new run. It also sets
        /// Settings.IsSynchronizationProcessing, which CancelAsync reads to decide whether
        /// cancelling needs confirmation.
        /// </summary>
        private void PrepareUiBeforeSynchronization(int syncModulesCount)
        {
            _syncModulesCount = syncModulesCount;
            ProgressPosition = 0f;
            SaveDownloadedProgressPosition = 0f;
            Settings.IsSynchronizationProcessing = true;
            _synchronizeErrorLogCollection.Clear();
            BackButtonTitle = Resources.Common_Cancel;
            IsBusy = true;
            SynchronizationProcessing = true;
            SynchronizationDownloadDone = false;

            IsSyncedSuccess = false;
            SynchronizeResultText = string.Empty;
            SynchronizeLogCollection = new ObservableCollection<string>();
            LogText = string.Empty;
            ShowSynchronizationLog = true;
            Width = 750;
        }

        /// <summary>
        /// Compares the client companies returned by the server with the IDs already available
        /// locally. For example, server companies 10, 11 and 12 against local IDs 10 and 12 give
        /// one new company, 11, shown in the add-company popup. The CompanyForSyncChosen handler
        /// continues the flow from there. With no new companies, it goes straight to the session
        /// check.
        /// </summary>
        private async Task CheckForNewCompanyWithAssignedOrders()
        {
            var companies = await DependencyResolver
                .Resolve<IClientManager>()
                .RequestClientsDataAsync(App.CurrentDomain,
                    Settings.IsSingleSignOnAvailable ? Settings.AccessToken : App.AuthToken.ToString(), true);

            var userService = DependencyResolver.Resolve<IUserService>();

            var existingCompanyIds
                = await userService.GetAvailableCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);

            var newCompanies
                = companies.Select(item => item).Where(item => !existingCompanyIds.Contains(item.ClientCompanyId))
                    .ToList();

            if (newCompanies.Count != 0)
            {
                var viewModel = new AddClientCompanyToSyncPopupViewNavigationModel()
                {
                    ClientInfoDataModels = newCompanies.Select(item => item.ToModel<ClientInfoDataModel>())
                        .ToObservableCollection()
                };
                await NavigationService.PushPopupAsync<AddClientCompanyToSyncPopupViewModel>(viewModel);
            }
            else
            {
                await CheckActiveSyncSessionAsync(Settings.IsSingleSignOnAvailable
                    ? Settings.AccessToken
                    : App.AuthToken.ToString());
            }
        }

        /// <summary>
        /// Returns the client company IDs chosen for synchronization for the current company and
        /// employee. The full-sync path adds to this list.
        /// </summary>
        private async Task<List<int>> GetClientCompanyIdsToSynchronizeAsync()
        {
            var userService = DependencyResolver.Resolve<IUserService>();

            var companyIds = await userService.GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);

            return companyIds;
        }

        /// <summary>
        /// Sets the run to failed and cancels the token only if one exists and is not cancelled
        /// yet. Called after the finally block has nulled the field, only the session interrupt
        /// runs, and that is skipped offline.
        /// </summary>
        private async Task StopSynchronizationProcessAsync()
        {
            IsSyncedSuccess = false;

            if (_synchronizationCancellationTokenSource != null &&
                !_synchronizationCancellationTokenSource.IsCancellationRequested)
            {
                _synchronizationCancellationTokenSource?.Cancel();
            }

            if (Connectivity.NetworkAccess != NetworkAccess.None)
            {
                await ExecuteAsync(async () => { await InterruptSyncSessionAsync(); }, false, false);
            }
        }

        /// <summary>
        /// Clears partial-save errors and broadcasts ServiceOrdersUpdated with the current success
        /// flag.
        /// </summary>
        private void PrepareDataForCancelSynchronization()
        {
            _synchronizeErrorLogCollection.Clear();
            MessagingCenter.Send<BaseViewModel, bool>(this, MessagingEnum.ServiceOrdersUpdated.ToString("G"),
                IsSyncedSuccess);
        }

        private void PrepareDataForSynchronization(SynchronizationContext uiContext, ISyncManager syncManager)
        {
            SubscribeToSynchronizationProgressUpdates(uiContext, syncManager);
        }

        /// <summary>
        /// The order is fixed: fill in the employee name, write the log (which happens only on
        /// success), detach progress events, then refresh the UI. SynchronizationSuccess is
        /// broadcast after every run, whatever its outcome.
        /// </summary>
        private async Task ManageSynchronizationCompletionAsync(DateTime synchronizationStartedOn)
        {
            await UpdateEmployeeNameAsync();

            WriteCompletionInformationToLog(synchronizationStartedOn);

            UnsubscribeFromSynchronizationProgressUpdates();

            RefreshSynchronizationCompletitionUi();

            MessagingCenter.Send<BaseViewModel, object>(this, MessagingEnum.SynchronizationSuccess.ToString("G"),
                null);
        }

        /// <summary>
        /// Only fills in names when the full name is still blank. The composed first and last name
        /// always becomes EmployeeFullName. EmployeeAliasFullName takes the alias when it is set
        /// and the composed name otherwise.
        /// </summary>
        private async Task UpdateEmployeeNameAsync()
        {
            if (string.IsNullOrWhiteSpace(App.EmployeeFullName))
            {
                var employeeService = DependencyResolver.Resolve<IEmployeeService>();
                EmployeeFullNameView employee = await employeeService.GetEmployeeFullNameViewAsync(App.CurrentEmployeeId);
                if (employee != null)
                {
                    var alias = employee.Alias;
                    var employeeFullName = StringUtils.ComposeFullName(employee.FirstName, employee.LastName);
                    App.EmployeeAliasFullName = string.IsNullOrWhiteSpace(alias) ? employeeFullName : alias;
                    App.EmployeeFullName = employeeFullName;
                }
            }
        }

        private void SubscribeToSynchronizationProgressUpdates(SynchronizationContext uiContext,
            ISyncManager syncManager)
        {
            // FromEventPattern attaches the handler on Subscribe and detaches it on Dispose. Rx
            // does not await the async lambda, so a new event can be delivered while an earlier
            // one is still in its 10 ms delay.
            _syncServiceEventSubscription = Observable.FromEventPattern<EventHandler<SyncEventArgs>, SyncEventArgs>(
                    handler => syncManager.Syncing += handler,
                    handler => syncManager.Syncing -= handler)
                .Select(evt => evt.EventArgs)
                .ObserveOn(uiContext)
                .Subscribe(async e =>
                {
                    await Task.Delay(TimeSpan.FromMilliseconds(10));

                    SyncService_Synced(e);
                });
        }

        private void UnsubscribeFromSynchronizationProgressUpdates()
        {
            // Called once per run from completion, after the subscription was created at that
            // run's start.
            _syncServiceEventSubscription.Dispose();
        }

        /// <summary>
        /// Writes nothing unless the run succeeded. Total time shows the largest nonzero unit:
        /// 1:05:30 gives "1 hours 5 minutes", 0:03:20 gives "3 minutes" with seconds dropped,
        /// 0:00:45 gives "45 seconds", and under one second gives nothing. The block is put before
        /// the existing log behind 20 dashes and is also written as a warning log.
        /// </summary>
        private void WriteCompletionInformationToLog(DateTime synchronizationStartedOn)
        {
            if (!IsSyncedSuccess)
            {
                return;
            }

            var syncEndedOn = DateTime.Now;
            var timeElapsed = syncEndedOn - synchronizationStartedOn;
            var synchronizationTime = string.Format("{0}{1}: {2:g}{3}", Environment.NewLine,
                Resources.Common_StartTime, synchronizationStartedOn, Environment.NewLine) +
                          string.Format("{0}: {1:g}{2}",
                              Resources.Common_EndTime, syncEndedOn, Environment.NewLine) +
                          Resources.Common_TotalTime + ": " + (timeElapsed.Hours > 0
                              ? string.Format("{0} {1} {2} {3}", timeElapsed.Hours, Resources.Common_Hours,
                                  timeElapsed.Minutes,
                                  Resources.Common_MinutesLowerCase)
                              : timeElapsed.Minutes > 0
                                  ? string.Format("{0} {1}", timeElapsed.Minutes,
                                      Resources.Common_MinutesLowerCase)
                                  : timeElapsed.Seconds > 0
                                      ? string.Format("{0} {1}", timeElapsed.Seconds,
                                          Resources.Common_SecondsLowerCase)
                                      : string.Empty) +
                          DataCollisionInfo;

            // Partial-save errors mark the run as having errors. They are listed without removing
            // duplicates, unlike the copied text.
            if (_synchronizeErrorLogCollection.IsAny())
            {
                IsSyncErrorExist = true;
                synchronizationTime = synchronizationTime + Environment.NewLine + " " +
                                      Resources.Synchronization_PartialSynchronizationLogMessage + Environment.NewLine +
                                      string.Join(", ", _synchronizeErrorLogCollection);
            }

            SynchronizeResultText = Resources.Synchronization_Successful ?? "";

            LogText = synchronizationTime + Environment.NewLine + new string('-', 20) + LogText;

            LoggingUtils.LogWarn(synchronizationTime);
        }

        /// <summary>
        /// Asks the collision service for collisions since the given date. With none, nothing
        /// changes. With any, it flags errors and sets one summary line with the date, and each
        /// collision is logged with its table name and winner record.
        /// </summary>
        private async Task ComposeDataCollisionMessage(DateTime startSyncDate, CancellationToken cancellationToken)
        {
            var dataCollisionService = DependencyResolver.Resolve<IDataCollisionService>();
            var dataCollisions = await dataCollisionService.GetDataCollisionsAsync(
                Settings.IsSingleSignOnAvailable ? Settings.AccessToken : App.AuthToken.ToString(),
                Settings.IsSingleSignOnAvailable ? Settings.SyncApiHost : App.CurrentDomain,
                startSyncDate, App.CurrentEmployeeId, cancellationToken);

            if (!dataCollisions.IsAny())
            {
                return;
            }

            IsSyncErrorExist = true;
            DataCollisionInfo = $"{Environment.NewLine}{Resources.Synchronization_DataCollision_Title} {startSyncDate}";
            foreach (var item in dataCollisions)
            {
                LoggingUtils.LogError(DataCollisionInfo, Environment.NewLine + " " + item.TableName + " " + item.WinnerRecord);
            }
        }

        /// <summary>
        /// Change notifications are raised again for values that may not have changed, so bindings
        /// refresh after the run. DownloadDone is reset here as well.
        /// </summary>
        private void RefreshSynchronizationCompletitionUi()
        {
            Settings.IsSynchronizationProcessing = false;
            BackButtonTitle = Resources.Common_Close;
            OnPropertyChanged(nameof(IsSyncedSuccess));
            OnPropertyChanged(nameof(SynchronizeLogCollection));
            OnPropertyChanged(nameof(LogText));
            IsBusy = false;
            SynchronizationProcessing = false;
            SynchronizationDownloadDone = false;
        }

        /// <summary>
        /// Each event's message is split on camel case and placed above earlier lines. With 8
        /// steps, position 4 gives 0.5, and position 7, which equals 8 - 1, gives 0.875 and marks
        /// the download as done.
        /// </summary>
        private void SyncService_Synced(SyncEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            LogText = Environment.NewLine + e.Message.SplitCamelCase() + LogText;

            if (e.ProgressPosition != null)
            {
                ProgressPosition = (float)e.ProgressPosition / _syncModulesCount;

                if (e.ProgressPosition == _syncModulesCount - 1)
                {
                    SynchronizationDownloadDone = true;
                }
            }
        }

        #endregion

        #region Messaging

        /// <inheritdoc />
        public override void Subscribe()
        {
            // Each subscription pairs a message name with exact sender and argument types.
            // UnSubscribe must use the same pairs, or the handler stays registered.
            MessagingCenter.Subscribe<Application, SavedRecordsProgressMessage>(this,
                MessagingEnum.SyncRecordsSaved.ToString("G"), (sender, message) =>
                {
                    InvokeOnMainThread(() =>
                    {
                        // Dispatched to the main thread because the value is bound. Module order 3
                        // of 6 steps gives 0.5.
                        SaveDownloadedProgressPosition = (float)message.ModuleOrder / _syncModulesCount;
                    });
                });

            // A record-saving error fails the run, interrupts the session and cancels and disposes
            // the current token source. Settings.IsFullSynchronizationAttempt then decides between
            // the full re-download alert and the partial synchronization popup.
            MessagingCenter.Subscribe<Application, RecordSavingErrorMessage>(
                this,
                MessagingEnum.EntityUpdateErrorOccurred.ToString("G"),
                async (sender, message) =>
                {
                    IsSyncedSuccess = false;

                    await InterruptSyncSessionAsync();
                    if (_synchronizationCancellationTokenSource != null &&
                        !_synchronizationCancellationTokenSource.IsCancellationRequested)
                    {
                        _synchronizationCancellationTokenSource.Cancel();
                        _synchronizationCancellationTokenSource.Dispose();
                    }

                    if (Settings.IsFullSynchronizationAttempt)
                    {
                        InvokeOnMainThread(async () => { await ShowFullSynchronizationAlertAsync(message.Exception); });
                    }
                    else
                    {
                        InvokeOnMainThread(async () =>
                            { await ShowPartialSynchronizationAlertAsync(message.Exception); });
                    }
                });

            // Only sends typed with BaseViewModel as sender and a list of ClientInfoDataModel
            // reach this handler.
            MessagingCenter.Subscribe<BaseViewModel, List<ClientInfoDataModel>>(this,
                MessagingEnum.CompanyForSyncChosen.ToString("G"), async (sender, companies) =>
                {
                    await ExecuteAsync(async () =>
                    {
                        // The session check runs before the chosen companies are saved. An empty
                        // selection saves nothing; the chosen ones join the companies chosen earlier.
                        await CheckActiveSyncSessionAsync(App.AuthToken.ToString());

                        if (companies.Count > 0)
                        {
                            await DependencyResolver.Resolve<IUserService>().AddSyncCompaniesIdsAsync(
                                App.CurrentCompanyId, App.CurrentEmployeeId,
                                companies.Select(item => item.ClientCompanyId).ToList());
                        }
                    });
                });

            // True starts the full re-download path and false the partial retry. Each runs inside
            // ExecuteAsync.
            MessagingCenter.Subscribe<BaseViewModel, bool>(this,
                MessagingEnum.SyncTypeChosen.ToString("G"), async (sender, isFullSyncType) =>
                {
                    if (isFullSyncType)
                    {
                        await ExecuteAsync(async () => { await FullSynchronizationAttemptAsync(); });
                    }
                    else
                    {
                        await ExecuteAsync(async () => { await PartialSynchronizationAttemptAsync(); });
                    }
                });

            MessagingCenter.Subscribe<Application, PartialSavingErrorMessage>(this,
                MessagingEnum.PartialSyncErrorOccured.ToString("G"), (sender, message) =>
                {
                    // Only collects the text. The messages are shown once the run completes or
                    // when the user copies them.
                    _synchronizeErrorLogCollection.Add(message.ErrorMessage);
                });


            base.Subscribe();
        }

        /// <inheritdoc />
        public override void UnSubscribe()
        {
            // Removes the same five sender, argument and message combinations that Subscribe
            // registered.
            MessagingCenter.Unsubscribe<Application, SavedRecordsProgressMessage>(this,
                MessagingEnum.SyncRecordsSaved.ToString("G"));
            MessagingCenter.Unsubscribe<Application, RecordSavingErrorMessage>(this,
                MessagingEnum.EntityUpdateErrorOccurred.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, List<ClientInfoDataModel>>(this,
                MessagingEnum.CompanyForSyncChosen.ToString("G"));
            MessagingCenter.Unsubscribe<BaseViewModel, bool>(this,
                MessagingEnum.SyncTypeChosen.ToString("G"));
            MessagingCenter.Unsubscribe<Application, PartialSavingErrorMessage>(this,
                MessagingEnum.PartialSyncErrorOccured.ToString("G"));

            base.UnSubscribe();
        }

        /// <summary>
        /// Logs the error, then offers a full download. Accepting runs the full attempt with both
        /// ExecuteAsync flags false.
        /// </summary>
        private async Task ShowFullSynchronizationAlertAsync(Exception ex)
        {
            LoggingUtils.LogError(ex, ex.Message);
            var message = Resources.Synchronization_ErrorOccurred_FullSyncMessage;
            var viewModel = new AlertViewNavigationModel()
            {
                Message = message,
                Title = Resources.Common_Error,
                AcceptTitle = Resources.Synchronization_FullDownload,
                DismissTitle = Resources.Common_Cancel,
                IsConfirmationAlert = true,
                AcceptDelegate = async () =>
                {
                    await ExecuteAsync(async () => { await FullSynchronizationAttemptAsync(); }, false, false);
                }
            };
            await NavigationService.PushPopupAsync<AlertViewModel>(viewModel);
        }

        private async Task ShowPartialSynchronizationAlertAsync(Exception ex)
        {
            LoggingUtils.LogError(ex, ex.Message);
            await NavigationService.PushPopupAsync<PartialSynchronizationPopupViewModel>();
        }

        /// <summary>
        /// Collects the client company IDs and adds the current company, so client IDs 11 and 12
        /// with current company 5 give 11, 12 and 5. It records a first-synchronization attempt,
        /// clears both attempt flags and the errors, and resets the last sync time. It then deletes
        /// those companies behind a progress overlay and runs the session check, which can start a
        /// new sync.
        /// </summary>
        private async Task FullSynchronizationAttemptAsync()
        {
            var companyIds = await GetClientCompanyIdsToSynchronizeAsync();
            companyIds.Add(App.CurrentCompanyId);

            await DependencyResolver.Resolve<IUserService>()
                .UpdateFirstSynchronizationAttemptAsync(App.CurrentCompanyId, App.CurrentEmployeeId, true);
            Settings.IsPartialSynchronizationAttempt = false;
            Settings.IsFullSynchronizationAttempt = false;
            _synchronizeErrorLogCollection.Clear();
            // Reset sync time to force full synchronization
            await DependencyResolver.Resolve<ISyncSettingsService>().ResetLastSyncAsync();

            await ExecuteWithShadowAnimationAsync(async () =>
            {
                await DependencyResolver.Resolve<ICompanyService>()
                    .DeleteCompaniesAsync(companyIds);
            }, Resources.ClientManager_CompaniesDeletionProcessingMessage);

            await CheckActiveSyncSessionAsync(Settings.IsSingleSignOnAvailable
                ? Settings.AccessToken
                : App.AuthToken.ToString());
        }

        /// <summary>
        /// Marks the next run as a partial attempt and goes through the normal session check.
        /// Unlike the full attempt, it deletes nothing and keeps the last sync time.
        /// </summary>
        private async Task PartialSynchronizationAttemptAsync()
        {
            Settings.IsPartialSynchronizationAttempt = true;
            Settings.IsFullSynchronizationAttempt = false;
            _synchronizeErrorLogCollection.Clear();

            await CheckActiveSyncSessionAsync(Settings.IsSingleSignOnAvailable
                ? Settings.AccessToken
                : App.AuthToken.ToString());
        }

        #endregion
    }
}
