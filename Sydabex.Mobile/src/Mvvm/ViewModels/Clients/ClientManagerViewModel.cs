/*
 * Loads the provider's own company and its client companies from the server, and marks each
 * company as chosen when its id is among the employee's stored sync company ids. It then shows
 * them filtered by a name search. _allClients holds the full list and is the source of every save,
 * while ClientInfoDataModels is only the filtered copy the page binds to, rebuilt by ApplySearch.
 * Toggling one company or all of them flips the in-memory flags, saves them through the clients
 * service, rewrites the employee's sync and available company id lists, and records that a
 * synchronization is needed. Proceeding configures synchronization for the employee and opens the
 * order list, telling it whether to run that synchronization.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Commons.Interfaces;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Clients
{
    /// <summary>
    /// Lists the client companies of the service provider (from the server) and lets the user
    /// choose which ones to synchronize. Each toggle is saved at once, as in the new-companies
    /// popup; proceeding opens the order list, which synchronizes when the choice changed.
    /// </summary>
    public class ClientManagerViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts empty so that AllowProceedToServiceOrders and the toggle commands can read it
        /// before the first load finishes; it is replaced as a whole on each load.
        /// </summary>
        private List<ClientInfoDataModel> _allClients = new List<ClientInfoDataModel>();
        private ObservableCollection<ClientInfoDataModel> _clientInfoDataModels;
        private string _searchCompanyName;
        private bool _firstTimeConfiguration;
        private bool _synchronizeAll;
        private bool _needMakeSynchronization;
        private SydabexCommand _cancelCommand;
        private SydabexCommand _logoutCommand;
        private SydabexCommand _goToServiceOrdersAndProceedToSyncCommand;
        private SydabexCommand _searchCompanyNameCommand;
        private SydabexCommand _loadClientsDataCommand;
        private SydabexCommand _synchronizeAllCommand;
        private Command<ClientInfoDataModel> _enableCompanySynchronizationCommand;

        public ObservableCollection<ClientInfoDataModel> ClientInfoDataModels
        {
            get => _clientInfoDataModels;
            set
            {
                if (value == _clientInfoDataModels)
                {
                    return;
                }

                _clientInfoDataModels = value;
                OnPropertyChanged();
                // ClientsGridVisible is computed from this collection, so it has to be raised
                // whenever the collection is replaced.
                OnPropertyChanged(nameof(ClientsGridVisible));
            }
        }

        /// <summary>
        /// False for a null or empty collection, which includes a search that matches no company.
        /// </summary>
        public bool ClientsGridVisible => ClientInfoDataModels != null && ClientInfoDataModels.Any();

        public string SearchCompanyName
        {
            get => _searchCompanyName;
            set
            {
                if (value == _searchCompanyName)
                {
                    return;
                }

                _searchCompanyName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True when opened right after the first login: the page then offers Logout instead of
        /// Cancel.
        /// </summary>
        public bool FirstTimeConfiguration
        {
            get => _firstTimeConfiguration;
            set
            {
                if (value == _firstTimeConfiguration)
                {
                    return;
                }

                _firstTimeConfiguration = value;
                OnPropertyChanged();
            }
        }

        public bool SynchronizeAll
        {
            get => _synchronizeAll;
            set
            {
                if (value == _synchronizeAll)
                {
                    return;
                }

                _synchronizeAll = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True once the chosen companies differ from what was last synchronized (always on the
        /// first configuration).
        /// </summary>
        public bool NeedMakeSynchronization
        {
            get => _needMakeSynchronization;
            set
            {
                if (value == _needMakeSynchronization)
                {
                    return;
                }

                _needMakeSynchronization = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The order list can be opened once at least one company is chosen.
        /// </summary>
        public bool AllowProceedToServiceOrders => _allClients.Any(item => item.SynchronizeCompany);

        /// <summary>
        /// Each command is built once, on first read, with ??=, so the page keeps binding to the
        /// same instance.
        /// </summary>
        public SydabexCommand CancelCommand => _cancelCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () => await NavigationService.GoToPreviousPageAsync());
        });

        public SydabexCommand LogoutCommand => _logoutCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () => await LogoutAsync());
        });

        public SydabexCommand GoToServiceOrdersAndProceedToSyncCommand => _goToServiceOrdersAndProceedToSyncCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Awaited before the navigation starts, so the configuration is finished before
                // the order list view model is created.
                await DependencyResolver.Resolve<IUserService>().ConfigureSynchronizationAsync(App.CurrentEmployeeId);
                // NeedMakeSynchronization is true on a first configuration and after any toggle
                // made on this page; otherwise the order list is told not to synchronize.
                var navigationModel = new OrdersListViewNavigationModel { RunSynchronizationProcess = NeedMakeSynchronization };
                await NavigationService.NavigateWithoutHistoryAsync<OrdersListViewModel>(navigationModel);
            });
        });

        /// <summary>
        /// Only filters the list that is already loaded; no server call is made.
        /// </summary>
        public SydabexCommand SearchCompanyNameCommand => _searchCompanyNameCommand ??= new SydabexCommand(ApplySearch);

        public SydabexCommand LoadClientsDataCommand => _loadClientsDataCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(LoadClientsDataAsync);
        });

        public Command<ClientInfoDataModel> EnableCompanySynchronizationCommand => _enableCompanySynchronizationCommand ??= new Command<ClientInfoDataModel>(async model =>
        {
            await ExecuteAsync(async () =>
            {
                // The flag flips in memory first, so the next two calls save the new state.
                model.SynchronizeCompany = !model.SynchronizeCompany;
                await DependencyResolver.Resolve<IClientsService>().UpdateClientSynchronizationFlagAsync(model.ClientCompanyId, model.SynchronizeCompany);
                // Rewrites the employee's id lists from the whole in-memory list, not only from
                // this one company.
                await SaveChosenCompaniesAsync();
            });
        });

        public SydabexCommand SynchronizeAllCommand => _synchronizeAllCommand ??= new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Toggles from the page-wide flag rather than from the items: after a load with 2
                // of 3 companies chosen, SynchronizeAll is false, so one tap chooses all 3.
                SynchronizeAll = !SynchronizeAll;
                foreach (var item in _allClients)
                {
                    item.SynchronizeCompany = SynchronizeAll;
                }

                // Distinct keeps an id that appears more than once from being sent twice.
                var clientCompanyIds = _allClients.Select(item => item.ClientCompanyId).Distinct().ToList();
                await DependencyResolver.Resolve<IClientsService>().SynchronizeAllClientsAsync(clientCompanyIds, SynchronizeAll);
                await SaveChosenCompaniesAsync();
            });
        });

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // Missing navigation data, or data without this model, counts as not a first
            // configuration.
            FirstTimeConfiguration = navigationData?.GetDataOfType<ClientManagerViewNavigationModel>()?.FirstTimeConfiguration ?? false;
            // On a first configuration a synchronization is needed even if the user toggles
            // nothing.
            NeedMakeSynchronization = FirstTimeConfiguration;
            await base.InitializeAsync(navigationData);
            await ExecuteAsync(LoadClientsDataAsync);
        }

        private async Task LoadClientsDataAsync()
        {
            // With single sign-on the stored access token is sent; otherwise the app's auth token
            // is sent as a string.
            var token = Settings.IsSingleSignOnAvailable ? Settings.AccessToken : App.AuthToken.ToString();
            var clients = await DependencyResolver.Resolve<IClientManager>().RequestClientsDataAsync(App.CurrentDomain, token, false);
            var syncCompanyIds = await DependencyResolver.Resolve<IUserService>().GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
            // The current company is inserted at index 0 so it heads the list, and afterwards it
            // is matched against the sync ids like any client.
            clients.Insert(0, await DependencyResolver.Resolve<ICompanyManager>().RequestCurrentCompanyDataAsync(App.CurrentDomain, token, App.CurrentCompanyId));

            _allClients = clients.Select(item => item.ToModel<ClientInfoDataModel>()).ToList();
            foreach (var client in _allClients)
            {
                // A company counts as chosen only when its id is in the stored sync id list.
                client.SynchronizeCompany = syncCompanyIds.Contains(client.ClientCompanyId);
            }

            // The Any() check is needed because All() returns true on an empty list; an empty load
            // therefore leaves SynchronizeAll false.
            SynchronizeAll = _allClients.Any() && _allClients.All(item => item.SynchronizeCompany);
            // Rebuilds the shown list with the current search text, so a reload keeps the filter.
            ApplySearch();
            // AllowProceedToServiceOrders is computed, so it is raised by hand after the flags
            // change.
            OnPropertyChanged(nameof(AllowProceedToServiceOrders));
        }

        /// <summary>
        /// Shows the companies whose name contains the search text, ignoring case.
        /// </summary>
        private void ApplySearch()
        {
            // Surrounding spaces are ignored, and text made only of whitespace shows every
            // company.
            var search = SearchCompanyName?.Trim();
            // A company with a null name is left out whenever a search is active, because the
            // lifted null comparison with 0 is false.
            ClientInfoDataModels = (string.IsNullOrEmpty(search)
                    ? _allClients
                    : _allClients.Where(item => item.CompanyName?.IndexOf(search, System.StringComparison.CurrentCultureIgnoreCase) >= 0))
                .ToObservableCollection();
        }

        /// <summary>
        /// Stores the chosen companies as this employee's companies to synchronize and as available
        /// ones, so the sync does not offer them again as new.
        /// </summary>
        private async Task SaveChosenCompaniesAsync()
        {
            // Only the ids of chosen companies, each listed once.
            var chosenIds = _allClients.Where(item => item.SynchronizeCompany).Select(item => item.ClientCompanyId).Distinct().ToList();
            var userService = DependencyResolver.Resolve<IUserService>();
            await userService.UpdateSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, chosenIds);
            // The available list holds every loaded id, chosen or not.
            await userService.UpdateAvailableCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, _allClients.Select(item => item.ClientCompanyId).Distinct().ToList());
            // Set after any save, even when the toggle only restores the earlier choice.
            NeedMakeSynchronization = true;
            // The proceed button may switch state when the last chosen company is cleared or the
            // first one is chosen.
            OnPropertyChanged(nameof(AllowProceedToServiceOrders));
        }
    }
}
