/*
 * Drives start-up and sign-in the way a user meets them. Each test opens a fresh app with
 * LoginPageAsync, whose port preference points at a TestServer. It then runs view-model commands
 * through RunAsync and waits for the next page or popup with TopAsync and UntilAsync. The tests
 * share process-wide state: the SYDABEX_DATA variable, the port preference, Application.Current
 * and App's static company and employee ids. Because of that, a second LoginPageAsync call given
 * the earlier data folder restarts the app over the same database. TwoCompanies builds a server
 * whose seed gives the same user a second company, and the Users collection makes these tests run
 * one at a time with the others in it.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using SimpleInjector.Lifestyles;
using Sydabex.Authorization.Enums;
using Sydabex.Core.Helpers;
using Sydabex.Core.Interfaces;
using Sydabex.Localization.Properties;
using Sydabex.Mobile;
using Sydabex.Mobile.Mvvm.Models.Logins;
using Sydabex.Mobile.Mvvm.ViewModels;
using Sydabex.Mobile.Mvvm.ViewModels.Alerts;
using Sydabex.Mobile.Mvvm.ViewModels.Clients;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static Sydabex.Tests.ProgramUi;

namespace Sydabex.Tests.Jobs
{
    /// <summary>Start-up, sign-in, PIN, company choice, update check and log sharing, as a new user meets them.</summary>
    [Collection(SyncedSeed.Users)]
    public class StartLoginTests
    {
        /// <summary>
        /// The seed employee's user name. LoginPageAsync types it in, the single sign-on server is
        /// started for it, the offline lookup asks for it, and TwoCompanies copies it into the
        /// second company's user row.
        /// </summary>
        private const string User = "tech@demo.example";

        /// <summary>
        /// Runs the whole program as a separate AppHost process and checks what it prints, rather
        /// than driving view models in this process.
        /// </summary>
        [Fact]
        public void A_failed_start_shows_the_error_alert_whose_accept_shares_the_log()
        {
            // The database path is taken by a folder, so the loading page's database step fails.
            var data = Path.Combine(Path.GetTempPath(), "sydabex-start-" + Guid.NewGuid());
            // A directory with the database file's name stands where the file should be, so the
            // database step cannot open or create it; the Guid keeps each run's folder apart.
            Directory.CreateDirectory(Path.Combine(data, "Sydabex.db3"));
            using (var host = new AppHost(data))
            {
                // host.Output is passed as the message, so a failed wait shows everything the host
                // printed.
                Assert.True(host.WaitFor("Popup AlertView"), host.Output);
                // Accepting the error alert is what asks for the log folder to be shared.
                host.Send("tap Ok");
                // The host prints a launcher line instead of opening the folder; the second
                // argument gives this wait a larger limit than the default.
                Assert.True(host.WaitFor("[Launcher] open folder: " + Path.Combine(data, "logs"), 30), host.Output);
            }
        }

        /// <summary>
        /// Uses its own TestServer and, through LoginPageAsync(…, null), a new data folder, so this
        /// is a first login with no synchronization set up yet.
        /// </summary>
        [Fact]
        public async Task The_seed_employee_is_refused_a_wrong_password_logs_in_and_logs_out_from_the_order_list()
        {
            using (var server = new TestServer())
            {
                var login = await LoginPageAsync(server.Port, null);
                // Fetching the authorization type comes first; AuthorizeCustomerCommand checks the
                // password only after it.
                await RunAsync(login, login.GetAuthTypeCommand);
                login.LoginViewDataModel.Password.Value = "wrong";
                await RunAsync(login, login.AuthorizeCustomerCommand);
                // The refused password leaves the page open with the server's message, so the same
                // page can be retried below.
                Assert.Equal("The user name or password is incorrect.", login.LoginViewDataModel.ErrorString);
                login.LoginViewDataModel.Password.Value = "demo";
                await RunAsync(login, login.AuthorizeCustomerCommand);

                // A first login opens the client manager, whose button opens the order list and synchronizes.
                var clients = await TopAsync<ClientManagerViewModel>();
                // One client is ticked first; the client manager's AllowProceedToServiceOrders
                // stays false while none is chosen.
                await RunAsync(clients, clients.EnableCompanySynchronizationCommand, clients.ClientInfoDataModels[0]);
                await RunAsync(clients, clients.GoToServiceOrdersAndProceedToSyncCommand);
                var sync = await TopAsync<SyncServiceOrderViewModel>();
                // Waiting for the end of the sync makes Cancel close the popup directly; a Cancel
                // during a running sync asks for confirmation instead.
                await UntilAsync(() => sync.IsSyncedSuccess);
                await RunAsync(sync, sync.CancelCommand);
                // The list shows the orders the sync brought.
                var orders = await TopAsync<OrdersListViewModel>();
                // Polls until both seed order numbers are in the list, because the list can fill
                // in after the sync popup has closed.
                await UntilAsync(() => new[] { "SO-1001", "SO-1002" }.All(number => orders.Model.InternalServiceOrderList.Any(order => order.ServiceOrderFullNumber == number)));

                // Logging out asks for confirmation; accepting it brings back the login page.
                await RunAsync(orders, orders.LogoutCommand);
                (await TopAsync<AlertViewModel>()).AcceptCommand.Execute(null);

                // Synchronization is configured now, so the next login opens the order list.
                login = await TopAsync<LoginViewModel>();
                await RunAsync(login, login.GetAuthTypeCommand);
                login.LoginViewDataModel.Password.Value = "demo";
                await RunAsync(login, login.AuthorizeCustomerCommand);
                // The check is which page comes up: the order list this time, not the client
                // manager.
                await TopAsync<OrdersListViewModel>();
            }
        }

        [Fact]
        public async Task An_empty_user_name_is_refused_before_the_server_is_asked()
        {
            // Uses the shared seed server, though the empty name means it is never asked.
            var login = await LoginPageAsync(SyncedSeed.Server.Port, null);
            login.LoginViewDataModel.Username.Value = string.Empty;
            await RunAsync(login, login.GetAuthTypeCommand);
            Assert.Equal(Resources.Sydabex_Login_EmptyMessageValidation, login.LoginViewDataModel.Username.ErrorMessage);
            // Undefined shows the type was never fetched, since the validation stopped the command
            // first.
            Assert.Equal(AuthorizationType.Undefined, login.LoginViewDataModel.AuthorizationType);
        }

        [Fact]
        public async Task Offline_the_local_user_of_an_online_login_signs_in_with_its_password_only()
        {
            // The shared seed must have been synchronized, so the local database holds the seed
            // user with the password from its online login.
            await SyncedSeed.EnsureAsync();
            // Only the offline login model is used; no page or server is involved.
            var offline = new LoginPageModel().OfflineLoginModel;
            using (AsyncScopedLifestyle.BeginScope(ProgramContainer.Container))
            {
                // The right password yields exactly one domain, for the company the synchronized
                // login set; Single fails on none or several.
                Assert.Equal(App.CurrentCompanyId, (await offline.GetDomainsAsync(User, "demo")).DomainModels.Single().CompanyId);
                // A wrong password gives an error string instead of domains.
                Assert.Equal(Resources.Sydabex_Employee_Not_Exist, (await offline.GetDomainsAsync(User, "wrong")).ErrorString);
            }
        }

        [Fact]
        public async Task Under_single_sign_on_the_first_login_requires_an_offline_pin_which_the_login_page_changes()
        {
            // --sso-user makes the server treat this user's login as single sign-on, so no
            // password is typed anywhere in this test.
            using (var server = new TestServer("--sso-user " + User))
            {
                var login = await LoginPageAsync(server.Port, null);
                await RunAsync(login, login.GetAuthTypeCommand);
                // Choosing the one domain finishes the SSO login; with no local password yet, it
                // opens the PIN popup.
                await RunAsync(login, login.DomainSelectedCommand, login.LoginViewDataModel.EmployeeDomain.Single());
                // No local password yet: the popup proposes a PIN from the token, refuses an empty one and stays until one is saved.
                var pin = await TopAsync<PinPopupViewModel>();
                // The popup's Cancel button, as its page shows it.
                static Button Cancel(Element element) => element is Button { AutomationId: "ClosePinPopup" } button ? button
                    : ((IElementController)element).LogicalChildren.Select(Cancel).FirstOrDefault(found => found != null);
                // The popup page is the last on the popup stack. Cancel searches it depth-first
                // through logical children for the button with AutomationId ClosePinPopup and
                // returns null if there is none.
                var cancel = Cancel(PopupNavigation.Instance.PopupStack.Last());
                var proposed = pin.NewPin;
                // The proposed PIN is kept so it can be put back after the empty-PIN attempt.
                Assert.Equal(4, proposed.Length);
                Assert.False(cancel.IsEnabled);
                pin.NewPin = string.Empty;
                await RunAsync(pin, pin.ChangePinCommand);
                // After an empty PIN nothing is saved, and neither the command nor the page button
                // may close the popup.
                Assert.False(pin.IsNewPinSaved || pin.ClosePopupCommand.CanExecute(null) || cancel.IsEnabled);
                pin.NewPin = proposed;
                await RunAsync(pin, pin.ChangePinCommand);
                // Only a saved PIN enables the page's Cancel button.
                Assert.True(cancel.IsEnabled);
                // Closing the popup after the save lets the login go on to the client manager.
                pin.ClosePopupCommand.Execute(null);
                await TopAsync<ClientManagerViewModel>();

                // The next login offers "Offline PIN", which changes the PIN the offline login checks.
                login = await LoginPageAsync(server.Port, Environment.GetEnvironmentVariable("SYDABEX_DATA"));
                await RunAsync(login, login.GetAuthTypeCommand);
                // The page offers changing the PIN only because a local PIN now exists.
                Assert.True(login.LoginViewDataModel.IsPinCanChanged);
                await RunAsync(login, login.ChangeOfflinePinCommand);
                pin = await TopAsync<PinPopupViewModel>();
                Assert.True(pin.IsPinExist);
                // A new PIN that the stored hash is checked against below.
                pin.NewPin = "4711";
                await RunAsync(pin, pin.ChangePinCommand);
                var container = ProgramContainer.Container;
                using (AsyncScopedLifestyle.BeginScope(container))
                {
                    // Single: the user has exactly one local row.
                    var user = (await container.GetInstance<IUserService>().GetUsersAsync(User)).Single();
                    Assert.True(container.GetInstance<IEncryptionService>().IsPasswordValid(user.Password, "4711"));
                    // The stored hash is salted: the same PIN hashed again gives another hash.
                    Assert.NotEqual(user.Password, container.GetInstance<IEncryptionService>().CreatePasswordHash("4711"));
                }
            }
        }

        [Fact]
        public async Task With_two_companies_the_one_chosen_is_logged_in_to_and_opens_the_client_manager()
        {
            using (var server = TwoCompanies())
            {
                var login = await LoginPageAsync(server.Port, null);
                await RunAsync(login, login.GetAuthTypeCommand);
                login.LoginViewDataModel.Password.Value = "demo";
                await RunAsync(login, login.AuthorizeCustomerCommand);
                // The user's domains come back in order, company 1 first and then the second
                // company from the TwoCompanies seed.
                Assert.Equal(new[] { 1, 14000 }, login.LoginViewDataModel.EmployeeDomain.Select(domain => domain.CompanyId));
                // Index 1 chooses company 14000.
                await RunAsync(login, login.DomainSelectedCommand, login.LoginViewDataModel.EmployeeDomain[1]);
                await TopAsync<ClientManagerViewModel>();
                Assert.Equal(14000, App.CurrentCompanyId);
                // The extra seed rows use 14000 for the employee too, so both ids follow the
                // chosen domain.
                Assert.Equal(14000, App.CurrentEmployeeId);
            }
        }

        [Fact]
        public async Task Switching_company_with_unsynchronized_changes_is_refused_naming_the_last_company()
        {
            using (var server = TwoCompanies())
            {
                var login = await LoginPageAsync(server.Port, null);
                await RunAsync(login, login.GetAuthTypeCommand);
                login.LoginViewDataModel.Password.Value = "demo";
                await RunAsync(login, login.AuthorizeCustomerCommand);
                // Index 0 logs in to company 1, whose data the sync below brings down.
                await RunAsync(login, login.DomainSelectedCommand, login.LoginViewDataModel.EmployeeDomain[0]);
                var container = ProgramContainer.Container;
                using (AsyncScopedLifestyle.BeginScope(container))
                {
                    // Brings company 1's data down under the current login's token, company,
                    // employee and domain, with an empty array as the last argument.
                    await container.GetInstance<ISyncManager>().SyncAll(App.AuthToken.ToString(), App.CurrentCompanyId, App.CurrentEmployeeId,
                        App.CurrentDomain, new int[0]);
                    // A private comment saved on order 1 is a local change that has not been
                    // uploaded.
                    await container.GetInstance<IOrdersService>().UpdatePrivateCommentAsync(1, "Not synchronized yet");
                }

                // Restarts over the same data folder and logs in again, this time choosing company
                // 14000.
                login = await LoginPageAsync(server.Port, Environment.GetEnvironmentVariable("SYDABEX_DATA"));
                await RunAsync(login, login.GetAuthTypeCommand);
                login.LoginViewDataModel.Password.Value = "demo";
                await RunAsync(login, login.AuthorizeCustomerCommand);
                await RunAsync(login, login.DomainSelectedCommand, login.LoginViewDataModel.EmployeeDomain[1]);
                // The refusal names company 1 by its seed name, and the current company stays 1.
                Assert.Contains("unsynchronized changes in Demo Calibration Services", login.LoginViewDataModel.ErrorString);
                Assert.Equal(1, App.CurrentCompanyId);
            }
        }

        [Fact]
        public async Task A_newer_version_on_the_index_page_shows_the_update_popup_until_it_is_ignored()
        {
            // Compared as versions: 100.0.0.0 is newer than the installed version (the entry assembly's: the host's
            // 2.9.5.21294, the test host's 15.0.0.0), though it sorts before it as text; 2.9.5.9999 is older, though it sorts after.
            using (var server = new TestServer("--app-version 100.0.0.0"))
            {
                // A new data folder, so no choice to ignore updates has been made through this app
                // yet.
                await LoginPageAsync(server.Port, null);
                var popup = await TopAsync<AppUpdatesAvailablePopupViewModel>();
                popup.IgnoreUntilNextVersionCommand.Execute(null);
                // Ignoring closes the popup.
                await UntilAsync(() => PopupNavigation.Instance.PopupStack.Count == 0);
                Assert.True(Settings.IsIgnoreUpdatesUntilNewVersionComes);

                // Same data folder: the stored ignore flag keeps the popup from opening for the
                // same server version.
                await LoginPageAsync(server.Port, Environment.GetEnvironmentVariable("SYDABEX_DATA"));
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
            // A new server and a new data folder; no popup opens because 2.9.5.9999 compares
            // older.
            using (var server = new TestServer("--app-version 2.9.5.9999"))
            {
                await LoginPageAsync(server.Port, null);
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        /// <summary>The server replacement whose seed gives the seed employee's login a second company (ids 14000).</summary>
        private static TestServer TwoCompanies([CallerFilePath] string here = null)
        {
            // A unique temporary folder holds this call's copy of the seed.
            var seed = Path.Combine(Path.GetTempPath(), "sydabex-two-companies-" + Guid.NewGuid());
            Directory.CreateDirectory(seed);
            var extra = new (string Table, string Row)[]
            {
                ("users", "{ \"Id\": 14000, \"Username\": \"" + User + "\", \"Password\": \"demo\", \"EmployeeId\": 14000 }"),
                ("employees", "{ \"Id\": 14000, \"CustomerId\": 14000, \"CustomerFirstName\": \"Alex\", \"CustomerLastName\": \"Rivera\", \"CompanyId\": 14000 }"),
                ("companies", "{ \"Id\": 14000, \"CompanyName\": \"Second Calibration Co\", \"DomainName\": \"127.0.0.1\", \"CurrencyId\": 1 }"),
            };
            // The stub seed folder is found relative to this source file's compile-time path,
            // which CallerFilePath supplies. Each file's name without its extension is taken as a
            // table name.
            foreach (var file in Directory.GetFiles(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "../../../stubs/SyncServer/seed"))))
            {
                var text = File.ReadAllText(file);
                // Only files whose name matches a table in extra get a row appended.
                foreach (var (table, row) in extra.Where(item => item.Table == Path.GetFileNameWithoutExtension(file)))
                {
                    // Splices the row in before the file's last ']', after a comma, so [{…}]
                    // becomes [{…}, {row}]. This expects a non-empty JSON array; a file with no
                    // ']' makes Substring throw.
                    text = text.Substring(0, text.LastIndexOf(']')) + ", " + row + "]";
                }
                // Every file is written, changed or not, so the new folder is a complete seed.
                File.WriteAllText(Path.Combine(seed, Path.GetFileName(file)), text);
            }
            // The path is quoted so spaces in the temporary path keep it a single argument.
            return new TestServer($"--seed \"{seed}\"");
        }

        /// <summary>
        /// The login page as the loading page's last step opens it, over a data folder (a new one when null) whose
        /// settings point at the server; the host's platform and the app's resources as in PageTests.
        /// </summary>
        private static async Task<LoginViewModel> LoginPageAsync(int port, string data)
        {
            var container = ProgramContainer.Container;
            // The program takes its data folder from SYDABEX_DATA; null gets a unique new folder,
            // and a folder passed back in restarts over the earlier data.
            Environment.SetEnvironmentVariable("SYDABEX_DATA", data ?? Path.Combine(Path.GetTempPath(), "sydabex-login-" + Guid.NewGuid()));
            // The app builds its server address from this port.
            Preferences.Set("DefaultPort", port.ToString());
            var navigation = container.GetInstance<INavigationService>();
            // If an app is already running, its popups are closed without animation; otherwise the
            // host platform has not been set up yet and is set up now, before the first app.
            if (Application.Current is App)
            {
                await navigation.PopAllPopupsAsync(false);
            }
            else
            {
                ProgramUi.UseHostPlatform();
            }
            // A new start: no page yet.
            Application.Current = ProgramUi.NewApp();
            // Runs the start-up as the loading page does; it ends on the login page.
            await navigation.InitializeAsync();
            // The page, as the update popup may be pushed over it.
            LoginViewModel login = null;
            // Polls until the top page of the main navigation stack is a login view model that is
            // no longer busy. The assignment inside the lambda keeps the last value seen, so login
            // is set once the loop ends.
            await UntilAsync(() => (login = Application.Current.MainPage?.Navigation.NavigationStack.LastOrDefault()?.BindingContext as LoginViewModel)?.IsBusy == false);
            // Every test starts with the seed user's name typed in; the empty-name test clears it.
            login.LoginViewDataModel.Username.Value = User;
            return login;
        }
    }
}
