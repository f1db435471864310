/*
 * Exercises synchronization, the client manager, the sync schedule and the sync reminder against
 * the shared SyncedSeed server. Each test starts from SyncedSeed.FreshAsync and runs its UI steps
 * through OnUiAsync, which makes a new App on an empty page on the host's main thread. Results are
 * checked in the server's JSON files, in the local SQLite database through DatabaseContext, and
 * through container services inside async scopes. xUnit creates a new instance for each test and
 * disposes it afterwards, so the constructor records SYDABEX_DATA and Dispose restores it.
 * Settings and App's static ids and IsServiceProvider are shared process-wide, so a test that
 * changes them sets them back itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using SimpleInjector.Lifestyles;
using Sydabex.Core.Helpers;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Application;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Clients;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Application.Interfaces;
using Xamarin.Forms;
using Xunit;
using static Sydabex.Tests.ProgramUi;

namespace Sydabex.Tests.Jobs
{
    /// <summary>
    /// Synchronization, the client manager, the scheduled sync and the reminder, through the
    /// program's pages and view models on the host's UI thread, against the shared server replacement.
    /// </summary>
    [Collection(SyncedSeed.Users)]
    public class SyncJobTests : IDisposable
    {
        /// <summary>
        /// The data folder in place when the test began, restored by Dispose.
        /// </summary>
        private readonly string _data;

        public SyncJobTests()
        {
            // Reads the container before the variable, so the value recorded is the one in place
            // once the container has been set up.
            _ = ProgramContainer.Container;
            _data = Environment.GetEnvironmentVariable("SYDABEX_DATA");
        }

        /// <summary>Other tests go on in the data folder they had, not in the synchronized one a test here moved to.</summary>
        public void Dispose() => Environment.SetEnvironmentVariable("SYDABEX_DATA", _data);

        [Fact]
        public async Task A_saved_comment_goes_up_with_the_next_sync_and_a_cancel_confirmed_after_the_sync_ended_closes_the_popup()
        {
            await SyncedSeed.FreshAsync();
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                // A local change to order 2's service notes; the sync below should upload it.
                await ProgramContainer.Container.GetInstance<IServiceOrderService>().UpdateServiceNotesAsync(2, "Bench gauge checked");
            }
            await OnUiAsync(async navigation =>
            {
                await navigation.PushPopupAsync<SyncServiceOrderViewModel>(new SyncServiceOrderViewNavigationModel());
                var sync = await TopAsync<SyncServiceOrderViewModel>();

                // Start, then Cancel while it runs; the confirmation is still open when the sync ends.
                sync.SyncServiceOrderCommand.Execute(null);
                // Waits for the global processing flag, so Cancel arrives while the sync is
                // running.
                await UntilAsync(() => Settings.IsSynchronizationProcessing);
                sync.CancelCommand.Execute(null);
                var confirm = await TopAsync<AlertViewModel>();
                // Waits until the sync has succeeded and stopped while the confirmation is still
                // the top popup. Accepting it then tests a cancel confirmed after the end.
                await UntilAsync(() => sync.IsSyncedSuccess && !sync.SynchronizationProcessing && PopupNavigation.Instance.PopupStack.Last().BindingContext == confirm);
                confirm.AcceptCommand.Execute(null);
                // Accepting closes both the confirmation and the sync popup.
                await UntilAsync(() => PopupNavigation.Instance.PopupStack.Count == 0);

                // The server keeps orders in serviceorders.json in its data folder, so order 2's
                // row shows the upload.
                var stored = JArray.Parse(File.ReadAllText(Path.Combine(SyncedSeed.Server.Data, "serviceorders.json")));
                Assert.Contains(stored, row => (int)row["Id"] == 2 && (string)row["ServiceNotes"] == "Bench gauge checked");

                // A service provider (as its login sets) chose Internal only before Harbor Water Works and Harbor Water Utility
                // had orders for this employee: the sync offers both. Select-all ticks and unticks both, then Harbor Water Works
                // is ticked, and Harbor Water Utility ticked and unticked again: only the ticked one joins the companies chosen.
                App.IsServiceProvider = true;
                using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
                {
                    // The chosen companies are set to company 1 only.
                    await ProgramContainer.Container.GetInstance<IUserService>().UpdateSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, new[] { 1 }.ToList());
                }
                // The companies known are set on the user's row: the service only adds to those the first sync's choice made known.
                using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
                {
                    // With AvailableCompaniesIds set to "1", clients 15001 and 16001 are unknown
                    // to the user, so the sync offers them.
                    context.Set<User>().Single(row => row.EmployeeId == App.CurrentEmployeeId).AvailableCompaniesIds = "1";
                    await context.SaveChangesAsync();
                }
                await navigation.PushPopupAsync<SyncServiceOrderViewModel>(new SyncServiceOrderViewNavigationModel());
                sync = await TopAsync<SyncServiceOrderViewModel>(sync);
                await RunAsync(sync, sync.SyncServiceOrderCommand);
                var offered = await TopAsync<AddClientCompanyToSyncPopupViewModel>();
                // Sorted first, so the check does not depend on the popup's order.
                Assert.Equal(new[] { 15001, 16001 }, offered.ClientInfoDataModels.Select(client => client.ClientCompanyId).OrderBy(id => id));
                await RunAsync(offered, offered.SynchronizeAllCommand);
                await RunAsync(offered, offered.SynchronizeAllCommand);
                // Trace: 16001 is ticked, then 15001 is ticked and unticked, so only 16001 is
                // ticked when the choice is confirmed.
                foreach (var id in new[] { 16001, 15001, 15001 })
                {
                    await RunAsync(offered, offered.EnableCompanySynchronizationCommand, offered.ClientInfoDataModels.Single(client => client.ClientCompanyId == id));
                }
                await RunAsync(offered, offered.DialogConfirmCommand);
                // Confirming lets the paused sync go on to its end.
                await UntilAsync(() => sync.IsSyncedSuccess && !Settings.IsSynchronizationProcessing);
                // Reset so later tests do not run as a service provider.
                App.IsServiceProvider = false;
            });
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var chosen = await ProgramContainer.Container.GetInstance<IUserService>().GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                // Assert.Equal compares in order: the new choice 16001 comes ahead of the earlier
                // 1.
                Assert.Equal(new[] { 16001, 1 }, chosen);
            }
        }

        [Fact]
        public async Task The_client_manager_lists_the_clients_with_their_counts_finds_one_by_name_and_saves_all_as_chosen()
        {
            await SyncedSeed.FreshAsync();
            await OnUiAsync(async navigation =>
            {
                // FirstTimeConfiguration opens the manager as a first login does.
                await navigation.NavigateWithoutHistoryAsync<ClientManagerViewModel>(new ClientManagerViewNavigationModel { FirstTimeConfiguration = true });
                var manager = await TopAsync<ClientManagerViewModel>();

                // The clients come in this order: internal orders first.
                Assert.Equal(new[] { "Internal service orders", "Harbor Water Works", "Harbor Water Utility" }, manager.ClientInfoDataModels.Select(client => client.CompanyName));
                var harbor = manager.ClientInfoDataModels[2];
                // Checks, in one tuple, the id, the order count and the count of processing orders
                // assigned to this employee.
                Assert.Equal((15001, 1, 1), (harbor.ClientCompanyId, harbor.OrdersCount, harbor.ProcessingOrdersAssignedToEmployeeCount));
                Assert.Equal(new DateTime(2025, 6, 5), harbor.FirstServiceOrderCreatedOnUtc?.Date);
                // Nothing is chosen yet, so going on to the orders is off.
                Assert.False(manager.AllowProceedToServiceOrders);

                // The lower-case text still finds the client whose name is capitalized, and only
                // that one.
                manager.SearchCompanyName = "utility";
                await RunAsync(manager, manager.SearchCompanyNameCommand);
                Assert.Equal(15001, manager.ClientInfoDataModels.Single().ClientCompanyId);
                // Select-all under the filter still saves every client, as the ids checked below
                // show.
                await RunAsync(manager, manager.SynchronizeAllCommand);
                // The choice is saved in the background; proceeding turns on once it is stored and
                // the manager is no longer busy.
                await UntilAsync(() => manager.AllowProceedToServiceOrders && !manager.IsBusy);
            });

            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var chosen = await ProgramContainer.Container.GetInstance<IUserService>().GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                // Sorted first; only which companies are chosen is checked here.
                Assert.Equal(new[] { 1, 15001, 16001 }, chosen.OrderBy(id => id));
            }
        }

        [Fact]
        public async Task A_schedule_saved_for_now_is_kept_shown_on_the_order_list_and_the_scheduler_opens_the_sync_on_time()
        {
            await SyncedSeed.FreshAsync();
            await OnUiAsync(async navigation =>
            {
                await navigation.NavigateWithoutHistoryAsync<OrdersListViewModel>();
                var orders = await TopAsync<OrdersListViewModel>();
                await navigation.PushPopupAsync<ScheduledSynchronizationViewModel>();
                var schedule = await TopAsync<ScheduledSynchronizationViewModel>();

                // Five seconds ahead, so the scheduler falls due within the test.
                var due = DateTime.Now.AddSeconds(5);
                // Only the hour, minute and second go into the schedule.
                schedule.SynchronizeOn = new TimeSpan(due.Hour, due.Minute, due.Second);
                // Switches on the due weekday.
                await RunAsync(schedule, schedule.SwitchIsCheckedCommand, due.DayOfWeek);
                await RunAsync(schedule, schedule.SaveCommand);

                await UntilAsync(() => orders.Model.NextSyncDate != null);
                Assert.Equal(new[] { due.DayOfWeek }, Settings.SynchronizeOnDays);
                Assert.Equal(schedule.SynchronizeOn, Settings.SynchronizeOnTime);
                // The list shows the next sync to the minute, with seconds dropped: a due time of
                // 14:07:35 shows as 14:07:00.
                Assert.Equal(new DateTime(due.Year, due.Month, due.Day, due.Hour, due.Minute, 0), orders.Model.NextSyncDate);
                // When due, the UWP scheduler opens the sync popup, which synchronizes by itself.
                var sync = await TopAsync<SyncServiceOrderViewModel>();
                await UntilAsync(() => sync.IsSyncedSuccess && !Settings.IsSynchronizationProcessing);
                await RunAsync(sync, sync.CancelCommand);
                // Waits only until the sync popup is gone, since other popups may still be open.
                await UntilAsync(() => PopupNavigation.Instance.PopupStack.All(page => page.BindingContext != sync));

                // Tomorrow only, at a time a few seconds ahead: the list shows tomorrow, and nothing runs today.
                await navigation.PushPopupAsync<ScheduledSynchronizationViewModel>();
                schedule = await TopAsync<ScheduledSynchronizationViewModel>(schedule);
                // Three seconds ahead this time. Toggling today's weekday turns it off, since the
                // first save left it on, and the next toggle turns tomorrow on.
                due = DateTime.Now.AddSeconds(3);
                schedule.SynchronizeOn = new TimeSpan(due.Hour, due.Minute, due.Second);
                await RunAsync(schedule, schedule.SwitchIsCheckedCommand, due.DayOfWeek);
                await RunAsync(schedule, schedule.SwitchIsCheckedCommand, due.AddDays(1).DayOfWeek);
                await RunAsync(schedule, schedule.SaveCommand);
                // Polls until the list shows tomorrow's date.
                await UntilAsync(() => orders.Model.NextSyncDate?.Date == due.Date.AddDays(1));
                // Six seconds covers the three-second due time with room to spare; no sync popup
                // may have opened today.
                await Task.Delay(TimeSpan.FromSeconds(6));
                Assert.DoesNotContain(PopupNavigation.Instance.PopupStack, page => page.BindingContext is SyncServiceOrderViewModel);
            });
        }

        [Fact]
        public async Task A_sync_over_an_hour_old_brings_the_reminder_whose_sync_now_opens_the_sync_that_brings_it_up_to_date()
        {
            await SyncedSeed.FreshAsync();
            using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
            {
                // Moves the last sync 61 minutes back, past the hour after which the reminder
                // shows; the popup reads that as 1 h 1 min.
                context.Set<SyncSettings>().Single(row => row.TableName == "LastSyncOnUtc").LastSyncOnUtc = DateTime.UtcNow.AddMinutes(-61);
                await context.SaveChangesAsync();
            }
            // As the login does when it opens the order list.
            Settings.IsOrderListOpenedFirst = true;
            await OnUiAsync(async navigation =>
            {
                // Within the login command's scope, as the login page opens it.
                using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
                {
                    // Opening the order list is what brings the reminder up.
                    await navigation.NavigateWithoutHistoryAsync<OrdersListViewModel>();
                }

                var reminder = await TopAsync<RemindToSyncPopupViewModel>();
                Assert.Contains("1 h 1 min", reminder.Model.LastSyncDateString);
                await RunAsync(reminder, reminder.SyncNowCommand);
                // The sync popup in the reminder's place.
                var sync = await TopAsync<SyncServiceOrderViewModel>();
                // Exactly one popup is left, so the reminder is gone and the sync popup took its
                // place.
                await UntilAsync(() => PopupNavigation.Instance.PopupStack.Count == 1);
                await RunAsync(sync, sync.SyncServiceOrderCommand);
                await UntilAsync(() => sync.IsSyncedSuccess && !Settings.IsSynchronizationProcessing);
            });

            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var last = await ProgramContainer.Container.GetInstance<ISyncSettingsRepository>().GetLastSyncOnUtcAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                // The old value was 61 minutes back, so any time within five minutes shows the
                // sync updated it.
                Assert.True(DateTime.UtcNow - last < TimeSpan.FromMinutes(5));
            }
        }

        [Fact]
        public async Task Download_all_data_after_a_failed_save_removes_the_companies_data_and_downloads_it_again()
        {
            await SyncedSeed.FreshAsync();
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                // Company 1 and client 16001 are chosen, so the sync takes in 16001's service
                // agreement.
                await ProgramContainer.Container.GetInstance<IUserService>().UpdateSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, new[] { 1, 16001 }.ToList());
            }
            await OnUiAsync(async navigation =>
            {
                await navigation.NavigateWithoutHistoryAsync<OrdersListViewModel>();
                var orders = await TopAsync<OrdersListViewModel>();
                // On the server Harbor Water Works' agreement item names a service level that does not exist: the sync saves
                // the service agreement, fails on the item and offers to download all data, which runs once the item is mended.
                await UpdateAgreementItemAsync("36999");
                await navigation.PushPopupAsync<SyncServiceOrderViewModel>(new SyncServiceOrderViewNavigationModel());
                var sync = await TopAsync<SyncServiceOrderViewModel>();
                await RunAsync(sync, sync.SyncServiceOrderCommand);
                // The sync that failed on the item brings an alert whose accept offers the full
                // download.
                var offer = await TopAsync<AlertViewModel>();
                // The item is mended before accepting, so the full download can succeed.
                await UpdateAgreementItemAsync("null");
                Assert.Equal(Sydabex.Localization.Properties.Resources.Synchronization_FullDownload, offer.AcceptTitle);
                await RunAsync(offer, offer.AcceptCommand);

                await UntilAsync(() => sync.IsSyncedSuccess && !Settings.IsSynchronizationProcessing);
                await RunAsync(sync, sync.CancelCommand);
                // SO-16501 belongs to client 16001, so its presence shows that company's data came
                // down again.
                await UntilAsync(() => new[] { "SO-1001", "SO-16501" }.All(number => orders.Model.InternalServiceOrderList.Any(order => order.ServiceOrderFullNumber == number)));
            });
        }

        /// <summary>Sets the service level of Harbor Water Works' agreement item on the server, as an upload of the app's changes does.</summary>
        private static async Task UpdateAgreementItemAsync(string serviceLevelId)
        {
            using (var http = new HttpClient())
            {
                // The server takes the app's own token as a bearer token.
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", App.AuthToken.ToString());
                // The value is spliced in as raw JSON text: "36999" gives a number and "null"
                // gives JSON null. Callers therefore pass JSON literals, not quoted strings.
                var body = new StringContent("{ \"AgreementItems\": [ { \"Id\": 16507, \"ServiceLevelId\": " + serviceLevelId + " } ] }", Encoding.UTF8, "application/json");
                (await http.PostAsync($"http://127.0.0.1:{SyncedSeed.Server.Port}/api/sync/UpdateAgreementItems", body)).EnsureSuccessStatusCode();
            }
        }

        /// <summary>Runs a test's steps on the host's UI thread, over the app on an empty page as after start-up, with no popups open.</summary>
        private static Task OnUiAsync(Func<INavigationService, Task> steps)
        {
            // Sets up the host platform before Device or the app are used.
            ProgramUi.UseHostPlatform();
            var navigation = ProgramContainer.Container.GetInstance<INavigationService>();
            // Creating the app and running every step happen in one main-thread call. The returned
            // task ends when the steps do, and an exception in them faults it.
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                Application.Current = ProgramUi.NewApp(new NavigationPage(new ContentPage()));
                // Closes any popups an earlier test left, without animation.
                await navigation.PopAllPopupsAsync(false);
                await steps(navigation);
            });
        }
    }
}
