/*
 * Backs a popup that lists client companies, each row carrying a SynchronizeCompany flag the user
 * can tick. InitializeAsync takes the rows from the navigation model. The single-row and
 * select-all commands flip flags in memory and persist them through IClientsService. They also
 * adjust the sync and available company id lists that IUserService keeps for App.CurrentCompanyId
 * and App.CurrentEmployeeId. Confirm broadcasts the ticked rows over MessagingCenter and closes;
 * Cancel only closes, so flags already persisted by toggles stay. The commands read
 * ClientInfoDataModels, so it must be set before they run.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Commons.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Clients
{
    public class AddClientCompanyToSyncPopupViewModel : BaseViewModel
    {
        private ObservableCollection<ClientInfoDataModel> _clientInfoDataModels;
        /// <summary>
        /// State of the select-all switch, held only here: it starts false and changes only through
        /// SynchronizeAllCommand, never recomputed when single rows are ticked.
        /// </summary>
        private bool _synchronizeAll;
        private SydabexCommand _dialogCancelCommand;
        private SydabexCommand _dialogConfirmCommand;
        private SydabexCommand _synchronizeAllCommand;
        private Command<ClientInfoDataModel> _enableCompanySynchronizationCommand;

        public override void Cleanup()
        {
            base.Cleanup();

            // Drops the reference to the rows after the base cleanup; a later InitializeAsync can
            // supply a new collection.
            ClientInfoDataModels = null;
        }

        public ObservableCollection<ClientInfoDataModel> ClientInfoDataModels
        {
            get => _clientInfoDataModels;
            set
            {
                // Compares references, so assigning the same collection raises no notification,
                // while a different collection with equal contents does.
                if (value == _clientInfoDataModels)
                {
                    return;
                }

                _clientInfoDataModels = value;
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

        public SydabexCommand DialogCancelCommand => _dialogCancelCommand ?? (_dialogCancelCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await NavigationService.PopPopupAsync();
            });
        }));

        public SydabexCommand DialogConfirmCommand => _dialogConfirmCommand ?? (_dialogConfirmCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // Collects the ticked rows into a new list; the sender is typed as BaseViewModel
                // and the key is the enum name ("G" format), so subscribers must use that type
                // pair and key to receive it.
                var clientCompanies = ClientInfoDataModels.Select(item => item).Where(item => item.SynchronizeCompany).ToList();
                MessagingCenter.Send<BaseViewModel, List<ClientInfoDataModel>>(this, MessagingEnum.CompanyForSyncChosen.ToString("G"), clientCompanies);
                await NavigationService.PopPopupAsync();
            });
        }));

        public Command<ClientInfoDataModel> EnableCompanySynchronizationCommand => _enableCompanySynchronizationCommand ?? (_enableCompanySynchronizationCommand = new Command<ClientInfoDataModel>(async model =>
        {
            await ExecuteAsync(async () =>
            {
                // Rows with id 0 are left untouched: no flag flips and nothing is stored.
                if (model.ClientCompanyId == 0)
                {
                    return;
                }

                // The flag flips locally and is then persisted. A tick adds the id to the chosen
                // companies, an untick takes it out again.
                model.SynchronizeCompany = !model.SynchronizeCompany;
                await DependencyResolver.Resolve<IClientsService>().UpdateClientSynchronizationFlagAsync(model.ClientCompanyId, model.SynchronizeCompany);
                var userService = DependencyResolver.Resolve<IUserService>();
                if (model.SynchronizeCompany)
                {
                    await userService.AddSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, new List<int> { model.ClientCompanyId });
                }
                else
                {
                    // For example, stored ids [3, 7, 9] and unticking company 7 leave [3, 9];
                    // every copy of 7 is removed.
                    var chosenIds = await userService.GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                    await userService.UpdateSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, chosenIds.Where(id => id != model.ClientCompanyId).ToList());
                }
                // Runs on both tick and untick, so the toggled id is passed to the available list
                // either way.
                await userService.AddAvailableCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, new List<int> { model.ClientCompanyId });
            });
        }));

        public SydabexCommand SynchronizeAllCommand => _synchronizeAllCommand ?? (_synchronizeAllCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                // The header switch flips first and its new value is copied to every row,
                // overwriting rows that were ticked one by one.
                SynchronizeAll = !SynchronizeAll;

                foreach (var item in ClientInfoDataModels)
                {
                    item.SynchronizeCompany = SynchronizeAll;
                }

                var clientsService = DependencyResolver.Resolve<IClientsService>();
                // Unlike the single-row command, ids of 0 are not skipped here; Distinct keeps one
                // entry per id.
                var clientCompanyIds = ClientInfoDataModels.Select(item => item.ClientCompanyId).Distinct().ToList();
                await clientsService.SynchronizeAllClientsAsync(clientCompanyIds, SynchronizeAll);
                var userService = DependencyResolver.Resolve<IUserService>();
                // A tick joins the listed ids to the companies chosen earlier, an untick takes them out.
                if (SynchronizeAll)
                {
                    await userService.AddSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, clientCompanyIds);
                }
                else
                {
                    var chosenIds = await userService.GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                    // Except is a set difference: with stored [1, 2, 5] and listed [2, 5, 8] the
                    // stored list becomes [1], and duplicate ids in the stored list also collapse
                    // to one.
                    await userService.UpdateSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, chosenIds.Except(clientCompanyIds).ToList());
                }
                // Uses the Update call with all listed ids in both directions, whereas the
                // single-row command uses the Add call with one id.
                await userService.UpdateAvailableCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, clientCompanyIds);
            });
        }));

        public override Task InitializeAsync(INavigationData navigationData)
        {
            // navigationData may be null and the payload may be missing; either way the rows keep
            // their current value and base initialization still runs.
            var navigationModel = navigationData?.GetDataOfType<AddClientCompanyToSyncPopupViewNavigationModel>();
            if (navigationModel != null)
            {
                ClientInfoDataModels = navigationModel.ClientInfoDataModels;
            }

            return base.InitializeAsync(navigationData);
        }
    }
}
