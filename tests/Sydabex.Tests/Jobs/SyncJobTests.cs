using System;
using System.IO;
using System.Linq;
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
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.Models.Logins;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Clients;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Services.Services.Application.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Sydabex.Tests.Jobs
{
    /// <summary>
    /// Synchronization (J7), the client manager (J11), the scheduled sync and the reminder (J8), through the
    /// program's pages and view models on the host's UI thread, against the shared server replacement.
    /// </summary>
    [Collection(SyncedSeed.Users)]
    public class SyncJobTests : IDisposable
    {
        private readonly string _data;

        public SyncJobTests()
        {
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
                await ProgramContainer.Container.GetInstance<IServiceOrderService>().UpdateServiceNotesAsync(2, "Bench gauge checked (15000)");
            }
            var navigation = await ShowAppAsync();
            await OnUi(() => navigation.PushPopupAsync<SyncServiceOrderViewModel>(new SyncServiceOrderViewNavigationModel()));
            var sync = Popup<SyncServiceOrderViewModel>();

            // Start, then Cancel while it runs; the confirmation is still open when the sync ends.
            Device.BeginInvokeOnMainThread(() => sync.SyncServiceOrderCommand.Execute(null));
            await Until(() => Settings.IsSynchronizationProcessing && Execute(sync.CancelCommand));
            await Until(() => sync.IsSyncedSuccess && !sync.SynchronizationProcessing && Popup<AlertViewModel>() != null);
            Device.BeginInvokeOnMainThread(() => Popup<AlertViewModel>().AcceptCommand.Execute(null));
            await Until(() => Popup<SyncServiceOrderViewModel>() == null);

            var stored = JArray.Parse(File.ReadAllText(Path.Combine(SyncedSeed.Server.Data, "serviceorders.json")));
            Assert.Contains(stored, row => (int)row["Id"] == 2 && (string)row["ServiceNotes"] == "Bench gauge checked (15000)");

            // A service provider (as its login sets) chose Internal and Harbor Water Utility before Harbor Water Works
            // had orders for this employee: the sync offers that one, whose select-all adds it to the companies chosen.
            App.IsServiceProvider = true;
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var users = ProgramContainer.Container.GetInstance<IUserService>();
                await users.UpdateSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId, new[] { 1, 15001 }.ToList());
            }
            using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
            {
                // The client manager's choice then knew these two only (the seed's first choice knows all the server's clients).
                context.Set<User>().Single(row => row.EmployeeId == App.CurrentEmployeeId).AvailableCompaniesIds = "1|15001";
                context.SaveChanges();
            }
            await OnUi(() => navigation.PushPopupAsync<SyncServiceOrderViewModel>(new SyncServiceOrderViewNavigationModel()));
            sync = Popup<SyncServiceOrderViewModel>();
            await Until(() => Execute(sync.SyncServiceOrderCommand));
            await Until(() => Popup<AddClientCompanyToSyncPopupViewModel>() != null && !sync.IsBusy);
            var offered = Popup<AddClientCompanyToSyncPopupViewModel>();
            Assert.Equal(16001, offered.ClientInfoDataModels.Single().ClientCompanyId);
            await Until(() => Execute(offered.SynchronizeAllCommand));
            await Until(() => !offered.IsBusy && Execute(offered.DialogConfirmCommand));
            await Until(() => sync.IsSyncedSuccess && !Settings.IsSynchronizationProcessing);
            App.IsServiceProvider = false;
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var chosen = await ProgramContainer.Container.GetInstance<IUserService>().GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                Assert.Equal(new[] { 16001, 1, 15001 }, chosen);
            }
        }

        [Fact]
        public async Task A_reading_entered_in_the_as_found_form_goes_up_with_the_next_sync()
        {
            // A server of its own, so that the shared seed's readings stay empty for the other tests.
            using (var server = new TestServer())
            {
                var container = ProgramContainer.Container;
                Environment.SetEnvironmentVariable("SYDABEX_DATA", Path.Combine(Path.GetTempPath(), "sydabex-seed-" + Guid.NewGuid()));
                Preferences.Set("DefaultPort", server.Port.ToString());
                using (AsyncScopedLifestyle.BeginScope(container))
                {
                    var login = new LoginPageModel();
                    var domains = await login.GetDomainsAsync("tech@demo.example", "demo");
                    Assert.True((await login.AuthorizeAsync("tech@demo.example", "demo", domains.DomainModels.Single())).Success);
                    await container.GetInstance<ISyncManager>().SyncAll(App.AuthToken.ToString(), App.CurrentCompanyId, App.CurrentEmployeeId, App.CurrentDomain, new int[0]);
                }
                await SyncedSeed.ChooseInternalOrdersAsync();
                using (AsyncScopedLifestyle.BeginScope(container))
                {
                    // The seed's As Found reading at 50 psi of SO-1001's first item.
                    await container.GetInstance<IMeasurementCommandService>().CalculateAsync(1, new[] { "50.10" }, 1);
                }
                var navigation = await ShowAppAsync();
                await OnUi(() => navigation.PushPopupAsync<SyncServiceOrderViewModel>(new SyncServiceOrderViewNavigationModel()));
                var sync = Popup<SyncServiceOrderViewModel>();
                await Until(() => Execute(sync.SyncServiceOrderCommand));
                await Until(() => sync.IsSyncedSuccess && !Settings.IsSynchronizationProcessing);

                var stored = JArray.Parse(File.ReadAllText(Path.Combine(server.Data, "measurements.json")));
                Assert.Contains("50.1", (string)stored.Single(row => (int)row["Id"] == 1)["Values"]);
            }
        }

        [Fact]
        public async Task The_client_manager_lists_the_clients_with_their_counts_finds_one_by_name_and_saves_all_as_chosen()
        {
            await SyncedSeed.FreshAsync();
            var navigation = await ShowAppAsync();
            await OnUi(() => navigation.NavigateWithoutHistoryAsync<ClientManagerViewModel>(new ClientManagerViewNavigationModel { FirstTimeConfiguration = true }));
            var manager = (ClientManagerViewModel)Application.Current.MainPage.Navigation.NavigationStack.Last().BindingContext;

            Assert.Equal(new[] { "Internal service orders", "Harbor Water Works", "Harbor Water Utility" }, manager.ClientInfoDataModels.Select(client => client.CompanyName));
            var harbor = manager.ClientInfoDataModels[2];
            Assert.Equal((15001, 1, 1), (harbor.ClientCompanyId, harbor.OrdersCount, harbor.ProcessingOrdersAssignedToEmployeeCount));
            Assert.Equal(new DateTime(2025, 6, 5), harbor.FirstServiceOrderCreatedOnUtc?.Date);
            Assert.False(manager.AllowProceedToServiceOrders);

            manager.SearchCompanyName = "utility";
            await Until(() => Execute(manager.SearchCompanyNameCommand));
            Assert.Equal(15001, manager.ClientInfoDataModels.Single().ClientCompanyId);
            await Until(() => Execute(manager.SynchronizeAllCommand));
            await Until(() => manager.AllowProceedToServiceOrders && !manager.IsBusy);

            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var chosen = await ProgramContainer.Container.GetInstance<IUserService>().GetSyncCompaniesIdsAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                Assert.Equal(new[] { 1, 15001, 16001 }, chosen.OrderBy(id => id));
            }
        }

        [Fact]
        public async Task A_schedule_saved_for_now_is_kept_shown_on_the_order_list_and_the_scheduler_opens_the_sync_on_time()
        {
            await SyncedSeed.FreshAsync();
            var navigation = await ShowAppAsync();
            await OnUi(() => navigation.NavigateWithoutHistoryAsync<OrdersListViewModel>());
            var orders = (OrdersListViewModel)Application.Current.MainPage.Navigation.NavigationStack.Last().BindingContext;
            await OnUi(() => navigation.PushPopupAsync<ScheduledSynchronizationViewModel>());
            var schedule = Popup<ScheduledSynchronizationViewModel>();

            var due = DateTime.Now.AddSeconds(5);
            schedule.SynchronizeOn = new TimeSpan(due.Hour, due.Minute, due.Second);
            await Until(() => Execute(schedule.SwitchIsCheckedCommand, due.DayOfWeek));
            await Until(() => Execute(schedule.SaveCommand));

            await Until(() => orders.Model.NextSyncDate != null);
            Assert.Equal(new[] { due.DayOfWeek }, Settings.SynchronizeOnDays);
            Assert.Equal(schedule.SynchronizeOn, Settings.SynchronizeOnTime);
            Assert.Equal(new DateTime(due.Year, due.Month, due.Day, due.Hour, due.Minute, 0), orders.Model.NextSyncDate);
            // When due, the UWP scheduler opens the sync popup, which synchronizes by itself.
            await Until(() => Popup<SyncServiceOrderViewModel>()?.IsSyncedSuccess == true && !Settings.IsSynchronizationProcessing);
            await Until(() => Execute(Popup<SyncServiceOrderViewModel>().CancelCommand));
            await Until(() => Popup<SyncServiceOrderViewModel>() == null);

            // Tomorrow only, at a time a few seconds ahead: the list shows tomorrow, and nothing runs today.
            await OnUi(() => navigation.PushPopupAsync<ScheduledSynchronizationViewModel>());
            schedule = Popup<ScheduledSynchronizationViewModel>();
            due = DateTime.Now.AddSeconds(3);
            schedule.SynchronizeOn = new TimeSpan(due.Hour, due.Minute, due.Second);
            await Until(() => Execute(schedule.SwitchIsCheckedCommand, due.DayOfWeek) && Execute(schedule.SwitchIsCheckedCommand, due.AddDays(1).DayOfWeek));
            await Until(() => Execute(schedule.SaveCommand));
            await Until(() => orders.Model.NextSyncDate?.Date == due.Date.AddDays(1));
            await Task.Delay(TimeSpan.FromSeconds(6));
            Assert.Null(Popup<SyncServiceOrderViewModel>());
        }

        [Fact]
        public async Task A_sync_over_an_hour_old_brings_the_reminder_whose_sync_now_opens_the_sync_that_brings_it_up_to_date()
        {
            await SyncedSeed.FreshAsync();
            using (var context = new DatabaseContext(ProgramContainer.Container.GetInstance<ISqLite>()))
            {
                context.Set<SyncSettings>().Single(row => row.TableName == "LastSyncOnUtc").LastSyncOnUtc = DateTime.UtcNow.AddMinutes(-61);
                await context.SaveChangesAsync();
            }
            // As the login does when it opens the order list.
            Settings.IsOrderListOpenedFirst = true;
            var navigation = await ShowAppAsync();
            await OnUi(async () =>
            {
                // Within the login command's scope, as the login page opens it.
                using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
                {
                    await navigation.NavigateWithoutHistoryAsync<OrdersListViewModel>();
                }
            });

            var reminder = Popup<RemindToSyncPopupViewModel>();
            Assert.Contains("1 h 1 min", reminder.Model.LastSyncDateString);
            await Until(() => Execute(reminder.SyncNowCommand));
            await Until(() => Popup<SyncServiceOrderViewModel>() != null && Popup<RemindToSyncPopupViewModel>() == null);
            await Until(() => Execute(Popup<SyncServiceOrderViewModel>().SyncServiceOrderCommand));
            await Until(() => Popup<SyncServiceOrderViewModel>().IsSyncedSuccess && !Settings.IsSynchronizationProcessing);

            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                var last = await ProgramContainer.Container.GetInstance<ISyncSettingsRepository>().GetLastSyncOnUtcAsync(App.CurrentCompanyId, App.CurrentEmployeeId);
                Assert.True(DateTime.UtcNow - last < TimeSpan.FromMinutes(5));
            }
        }

        /// <summary>The host's platform on a UI thread of its own and the app over an empty page, as after start-up; no popups open.</summary>
        private static async Task<INavigationService> ShowAppAsync()
        {
            var container = ProgramContainer.Container;
            ProgramUi.UseHostPlatform();
            var navigation = container.GetInstance<INavigationService>();
            await OnUi(async () =>
            {
                Application.Current = ProgramUi.NewApp(new NavigationPage(new ContentPage()));
                await navigation.PopAllPopupsAsync(false);
            });
            return navigation;
        }

        private static Task OnUi(Func<Task> action)
        {
            var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        private static async Task Until(Func<bool> condition, int seconds = 60)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); ; await Task.Delay(50))
            {
                var holds = false;
                await OnUi(() => Task.FromResult(holds = condition()));
                if (holds)
                {
                    return;
                }
                Assert.True(DateTime.Now < end, "Timed out waiting on the UI.");
            }
        }

        private static bool Execute(System.Windows.Input.ICommand command, object parameter = null)
        {
            command.Execute(parameter);
            return true;
        }

        private static T Popup<T>() where T : class =>
            PopupNavigation.Instance.PopupStack.Select(page => page.BindingContext).OfType<T>().LastOrDefault();
    }
}
