/*
 * Runs the login screen in two steps. GetAuthTypeCommand takes the username and finds how the
 * account signs in: it asks the server when the internet is available and assumes offline with a
 * password when it is not. AuthorizeCustomerCommand or DomainSelectedCommand then picks a company
 * domain and authorizes against it. LoginViewDataModel (authorization type, loaded domains,
 * selected domain, errors) and the static Settings (tokens, selected domain, single sign-on flag)
 * carry the state between steps. A successful sign-in, or a PinCreated message after the PIN
 * popup, ends in NavigateToCompanyAsync, and ChangeLoginCommand returns everything to the username
 * step.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Authorization.Enums;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Utils;
using Sydabex.Data.Views.Orders;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.DataModels;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Extensions;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.Models.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Clients;
using Sydabex.Mobile.Mvvm.ViewModels.Measurements;
using Sydabex.Mobile.Mvvm.ViewModels.OrderItems;
using Sydabex.Mobile.Mvvm.ViewModels.Orders;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Application.Interfaces;
using Xamarin.Forms;
using OnlineLoginModel = Sydabex.Mobile.Mvvm.Models.Logins.OnlineLoginModel;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Sydabex.Mobile.Mvvm.Models.Logins;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Services.Services.Globalization.Interfaces;
using Sydabex.Core.Shared.Extensions;
using OrderItemNavigationData = Sydabex.Mobile.Mvvm.NavigationModels.OrderItemNavigationData;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class LoginViewModel : BaseViewModel
    {
        private SydabexCommand _authorizeCustomerCommand;
        private SydabexCommand _changeLoginCommand;
        private Command<CompanyDomainModel> _domainSelectedCommand;
        private LoginViewDataModel _loginViewDataModel;
        private SydabexCommand _getAuthTypeCommand;
        private SydabexCommand _changeOfflinePinCommand;

        public LoginPageModel Model { get; set; }

        public LoginViewDataModel LoginViewDataModel
        {
            get => _loginViewDataModel;
            set
            {
                // Assigning the same instance again raises no PropertyChanged, so bindings are not
                // refreshed for nothing.
                if (ReferenceEquals(value, _loginViewDataModel))
                {
                    return;
                }

                _loginViewDataModel = value;
                OnPropertyChanged(nameof(LoginViewDataModel));
            }
        }

        /// <summary>
        /// Each command is built on first read and cached in its field, so every binding gets the
        /// same instance; ExecuteAsync wraps the work.
        /// </summary>
        public SydabexCommand AuthorizeCustomerCommand => _authorizeCustomerCommand ?? (_authorizeCustomerCommand = new SydabexCommand(async () =>
            await ExecuteAsync(AuthorizeCustomerAsync)));

        /// <summary>
        /// Can execute only while the authorization type is NotSet, so the button disables once the
        /// type is known and enables again when SingleSignOnAsync fails or ChangeLoginAsync resets
        /// it. An Online result starts single sign-on at once, with no password step.
        /// </summary>
        public SydabexCommand GetAuthTypeCommand => _getAuthTypeCommand ?? (_getAuthTypeCommand = new SydabexCommand(async () =>
            await ExecuteAsync(async () =>
            {
                await GetAuthTypeAsync();
                if (LoginViewDataModel.AuthorizationType == AuthorizationType.Online)
                {
                    Settings.IsSingleSignOnAvailable = true;
                    await SingleSignOnAsync();
                }
            }), () => LoginViewDataModel.AuthorizationType == AuthorizationType.NotSet));

        public SydabexCommand ChangeOfflinePinCommand => _changeOfflinePinCommand ?? (_changeOfflinePinCommand = new SydabexCommand(async () =>
            await ExecuteAsync(async () => await ShowPinPopupAsync())));

        /// <summary>
        /// Not wrapped in ExecuteAsync here; ChangeLoginAsync wraps only its logout call.
        /// </summary>
        public SydabexCommand ChangeLoginCommand => _changeLoginCommand ?? (_changeLoginCommand = new SydabexCommand(async () =>
            await ChangeLoginAsync()));

        /// <summary>
        /// A Xamarin Command&lt;T&gt;, so the tapped CompanyDomainModel arrives as the command
        /// parameter.
        /// </summary>
        public Command<CompanyDomainModel> DomainSelectedCommand => _domainSelectedCommand ??
        (_domainSelectedCommand = new Command<CompanyDomainModel>(async domain =>
            await ExecuteAsync(async () => await DomainSelectedAsync(domain))));

        public LoginViewModel()
        {
            Model = new LoginPageModel();
            LoginViewDataModel = new LoginViewDataModel();

            // Rules are set up front so the later Validate and IsValid calls have something to
            // check.
            LoginViewDataModel.SetValidationRules();
        }

        public override void Subscribe()
        {
            // The key is the enum member name from ToString("G"), and the sender must use the same
            // name. Any BaseViewModel sender triggers navigation, which is how the PIN popup
            // opened by AuthorizeAsync hands control back here.
            MessagingCenter.Subscribe<BaseViewModel>(this, MessagingEnum.PinCreated.ToString("G"), async (sender) =>
                            await ExecuteAsync(async () => await NavigateToCompanyAsync()));

        }

        public override void UnSubscribe()
        {
            // Uses the same key as Subscribe, so the handler is removed.
            MessagingCenter.Unsubscribe<BaseViewModel>(this, MessagingEnum.PinCreated.ToString("G"));
        }

        public override void Cleanup()
        {
            Model?.Dispose();
            LoginViewDataModel?.Dispose();

            base.Cleanup();
        }

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // The update check runs only when enabled and only off Android and iOS, which return
            // early inside the switch.
            if (ApplicationUtils.CheckUpdateEnabled())
            {
                await ExecuteAsync(async () =>
                {
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                        case Device.iOS:
                            return;
                        default:
                            var applicationUpdatesService = DependencyResolver.Resolve<IApplicationUpdatesService>();

                            var lastVersion = await applicationUpdatesService.GetLastAvailableApplicationVersion();

                            // Skips the prompt when the user chose to ignore updates and the
                            // server still reports the same latest version. A different version
                            // clears the ignore flag and stores the new version before checking
                            // what is installed.
                            if (Settings.IsIgnoreUpdatesUntilNewVersionComes == true && Settings.LastAvailableAppVersion == lastVersion)
                            {
                                return;
                            }

                            Settings.IsIgnoreUpdatesUntilNewVersionComes = false;

                            Settings.LastAvailableAppVersion = lastVersion;

                            var isLastVersionInstalled = await applicationUpdatesService.IsLastAvailableApplicationVersionInstalled();

                            if (!isLastVersionInstalled)
                            {
                                var navigationModels = new AppUpdatesAvailablePopupViewNavigationModel()
                                {
                                    UrlForNewVersionDownload = ApplicationUtils.GetNewVersionUrl()
                                };
                                // The popup gets the download URL for the new version.
                                await NavigationService.PushPopupAsync<AppUpdatesAvailablePopupViewModel>(navigationModels);
                            }
                            break;
                    }
                });
            }
            // Runs whether or not the update check ran, so every visit to this page starts with no
            // tokens and single sign-on off.
            Settings.IsSingleSignOnAvailable = false;
            Settings.AccessToken = null;
            Settings.RefreshToken = null;

            await base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Does nothing until a domain is selected. In the online path, SingleSignOnAsync has
        /// already fetched the tokens, so this step only stores domain settings and upserts the
        /// user. A false upsert opens a required PIN popup, and navigation then waits for the
        /// PinCreated message. In the offline path, the selected domain's own flag chooses between
        /// domain single sign-on and username and password authorization.
        /// </summary>
        private async Task AuthorizeAsync()
        {
            if (LoginViewDataModel.SelectedEmployeeDomain == null)
            {
                return;
            }
            if (LoginViewDataModel.AuthorizationType == AuthorizationType.Online)
            {
                await Model.UpdateSettingsInfoByDomainAsync(LoginViewDataModel.SelectedEmployeeDomain, LoginViewDataModel.Username.Value);

                if (!await Model.UpsertSingleSignOnUserInfoAsync(App.CurrentEmployeeId, LoginViewDataModel.Username.Value))
                {
                    await ShowPinPopupAsync(true);
                    return;
                }

                await NavigateToCompanyAsync();
            }
            else
            {
                bool isSuccess;
                string errorMessage;

                if (LoginViewDataModel.SelectedEmployeeDomain.IsSingleSignOnAvailable)
                {
                    (isSuccess, errorMessage) =
                        await Model.SingleSignOnAsync(LoginViewDataModel.Username.Value, LoginViewDataModel.SelectedEmployeeDomain);
                }
                else
                {
                    (isSuccess, errorMessage) =
                    await Model.AuthorizeAsync(LoginViewDataModel.Username.Value, LoginViewDataModel.Password.Value, LoginViewDataModel.SelectedEmployeeDomain);
                }

                if (!isSuccess)
                {
                    // On failure the message is shown on the form and the user stays on the login
                    // page.
                    LoginViewDataModel.RaiseError(errorMessage);
                    return;
                }

                await NavigateToCompanyAsync();
            }
        }

        /// <summary>
        /// Stamps the login session time, then replaces the navigation stack so Back cannot return
        /// to login. With synchronization configured it opens the orders list; otherwise it opens
        /// client setup in first-time configuration mode.
        /// </summary>
        private async Task NavigateToCompanyAsync()
        {
            var hasSyncConfigured = await Model.IsSynchronizationConfiguredAsync();

            Settings.LoginSession = DateTime.Now.ToLongTimeString();
            if (hasSyncConfigured)
            {
                Settings.IsOrderListOpenedFirst = true;
                await NavigationService.NavigateWithoutHistoryAsync<OrdersListViewModel>();
                return;
            }

            var navigationModels = new ClientManagerViewNavigationModel()
            {
                FirstTimeConfiguration = true,
            };
            await NavigationService.NavigateWithoutHistoryAsync<ClientManagerViewModel>(navigationModels);
        }

        /// <summary>
        /// False when the user opens it through ChangeOfflinePinCommand, and true when
        /// AuthorizeAsync needs a PIN before navigation can continue.
        /// </summary>
        private async Task ShowPinPopupAsync(bool isPinRequired = false)
        {
            var navigationModel = new PinPopupViewNavigationModel()
            {
                Username = LoginViewDataModel.Username.Value,
                IsPinRequired = isPinRequired,
            };

            await NavigationService.PushPopupAsync<PinPopupViewModel>(navigationModel, true);
        }

        private async Task GetAuthTypeAsync()
        {
            // Clears the previous error first, so a stale message does not outlive a new attempt.
            LoginViewDataModel.ClearError();

            // An invalid username stops here, and the authorization type stays NotSet.
            if (!LoginViewDataModel.Username.Validate())
            {
                return;
            }

            if (NetworkStatus.InternetAvailable())
            {
                var authTypeModel = await Model.OnlineLoginModel.GetAuthTypeAsync(LoginViewDataModel.Username.Value);
                // On a server error the type stays NotSet, so the user can retry.
                if (authTypeModel.IsError)
                {
                    LoginViewDataModel.RaiseError(authTypeModel.ErrorString);
                    return;
                }

                LoginViewDataModel.AuthorizationType = authTypeModel.AuthorizationType;

                // The password field is shown for every type except Online, which signs in through
                // single sign-on.
                LoginViewDataModel.IsPasswordVisible = (authTypeModel.AuthorizationType != AuthorizationType.Online);
            }
            else
            {
                LoginViewDataModel.AuthorizationType = AuthorizationType.Offline;
                LoginViewDataModel.IsPasswordVisible = true;
            }
        }

        /// <summary>
        /// Works in two stages. The first call loads the domains, and with exactly one domain that
        /// CanLoginToSelectedCompany allows, it selects that domain and signs in at once. With
        /// several domains the list is only stored for the user to pick from, which goes through
        /// DomainSelectedCommand. With one refused domain, the list is stored and nothing is
        /// selected. Once domains are loaded, later calls go straight to AuthorizeAsync with the
        /// current selection.
        /// </summary>
        private async Task AuthorizeCustomerAsync()
        {
            LoginViewDataModel.ClearError();

            if (!LoginViewDataModel.IsValid())
            {
                return;
            }

            if (!LoginViewDataModel.EmployeeDomainLoaded)
            {
                var domainListModel = await LoadDomainsAsync();
                if (domainListModel.IsError)
                {
                    LoginViewDataModel.RaiseError(domainListModel.ErrorString);
                    return;
                }

                // A list with no entries means the user has no company to sign in to, and the
                // no-offline-access message is raised.
                if (!domainListModel.DomainModels.IsAny())
                {
                    LoginViewDataModel.RaiseError(Resources.Common_NoOfflineAccess);
                    return;
                }

                LoginViewDataModel.EmployeeDomain = domainListModel.DomainModels;
                LoginViewDataModel.EmployeeDomainLoaded = true;

                if (domainListModel.DomainModels.Count == 1)
                {
                    var availableDomain = domainListModel.DomainModels.First();

                    if (await Model.CanLoginToSelectedCompany(availableDomain.CompanyName))
                    {
                        LoginViewDataModel.SelectedEmployeeDomain = availableDomain;
                        // Copies the domain's single sign-on flag into Settings before
                        // authorizing.
                        Settings.IsSingleSignOnAvailable = availableDomain.IsSingleSignOnAvailable;
                        await AuthorizeAsync();
                    }
                    
                }
            }
            else
            {
                await AuthorizeAsync();
            }
        }

        /// <summary>
        /// A failure resets the type to NotSet, which enables GetAuthTypeCommand again. On success,
        /// the domain from the access token goes into Settings.SelectedDomain, the PIN can be
        /// changed, and the domain list is loaded once for the user to choose from.
        /// </summary>
        private async Task SingleSignOnAsync()
        {
            var (isSuccess, message) = await Model.SingleSignOnAsync(LoginViewDataModel.Username.Value);

            if (!isSuccess)
            {
                LoginViewDataModel.RaiseError(message);
                LoginViewDataModel.AuthorizationType = AuthorizationType.NotSet;
                return;
            }
            
            var tokensDomain = GetDomainFromToken();
            if (tokensDomain.IsNullOrWhiteSpace())
            {
                LoginViewDataModel.RaiseError("Token is not exist");
            }

            Settings.SelectedDomain = tokensDomain;
            LoginViewDataModel.IsPinCanChanged = true;

            if (!LoginViewDataModel.EmployeeDomainLoaded)
            {
                var  domainListModel = await LoadDomainsAsync();
                if (domainListModel.IsError) { 
                    LoginViewDataModel.RaiseError(domainListModel.ErrorString);
                    return;
                }
                LoginViewDataModel.EmployeeDomainLoaded = true;
                LoginViewDataModel.EmployeeDomain = domainListModel.DomainModels;
            }
        }

        /// <summary>
        /// The domain is selected even when login to its company is refused. The refusal message is
        /// filled with the name of the last company logged in to.
        /// </summary>
        private async Task DomainSelectedAsync(CompanyDomainModel domain)
        {
            LoginViewDataModel.ClearError();

            LoginViewDataModel.SelectedEmployeeDomain = domain;

            if (await Model.CanLoginToSelectedCompany(domain.CompanyName))
            {
                await AuthorizeAsync();
            }
            else
            {
                var globalizationService = DependencyResolver.Resolve<IGlobalizationService>();
                LoginViewDataModel.RaiseError(string.Format(globalizationService.GetString("CompanyLogin_UnsynchronizedChangesErrorMessage"), Settings.LastLogedInCompanyName));
                return;
            }

        }

        /// <summary>
        /// Returns the form to the username step. It clears the loaded domains, hides the password
        /// and blocks PIN change. It logs out only when the type is Online and an access token
        /// exists. Setting the type to NotSet re-enables GetAuthTypeCommand.
        /// </summary>
        private async Task ChangeLoginAsync()
        {
            LoginViewDataModel.EmployeeDomainLoaded = false;
            LoginViewDataModel.IsPinCanChanged = false;
            LoginViewDataModel.IsPasswordVisible = false;
            LoginViewDataModel.EmployeeDomain.Clear();

            if (LoginViewDataModel.AuthorizationType == AuthorizationType.Online && Settings.AccessToken.IsNotNullOrWhiteSpace())
            {
                await ExecuteAsync(async () => await Model.LogoutAsync());
            }
            Settings.IsSingleSignOnAvailable = false;
            LoginViewDataModel.AuthorizationType = AuthorizationType.NotSet;
        }

        /// <summary>
        /// For Online accounts it needs the internet and keeps only domains flagged for single
        /// sign-on; for example, 3 returned with 2 flagged leaves 2. Other types query domains with
        /// username and password.
        /// </summary>
        private async Task<DomainListModel> LoadDomainsAsync()
        {
            DomainListModel domainListModel;
            if (LoginViewDataModel.AuthorizationType == AuthorizationType.Online)
            {
                if (NetworkStatus.InternetAvailable())
                {
                    domainListModel = await Model.GetSingleSignOnDomainsAsync(LoginViewDataModel.Username.Value);
                    var ssoDomainList = domainListModel.DomainModels.Where(item => item.IsSingleSignOnAvailable).ToObservableCollection();
                    domainListModel.DomainModels = ssoDomainList;
                }
                else
                {
                    // Without the internet the call returns an error model with no domains. The
                    // same message also goes on the now visible password field, and callers check
                    // IsError before they touch DomainModels.
                    domainListModel = new DomainListModel()
                    {
                        DomainModels = null,
                        ErrorString = Resources.Internet_Connection_NotAvailableSSOLogin,
                        IsError = true
                    };
                    LoginViewDataModel.IsPasswordVisible = true;
                    LoginViewDataModel.Password.IsError = true;
                    LoginViewDataModel.Password.ErrorMessage = Resources.Internet_Connection_NotAvailableSSOLogin;
                }
            }
            else
            {
                domainListModel = await Model.GetDomainsAsync(LoginViewDataModel.Username.Value, LoginViewDataModel.Password.Value);
            }

            return domainListModel;
        }

        /// <summary>
        /// Parses the stored access token with JwtSecurityTokenHandler.ReadToken, which reads
        /// without validating, and returns the value of the first app_domains claim. If that claim
        /// is absent, the result is null. If the token is not a JwtSecurityToken, an error is
        /// raised and an empty string is returned.
        /// </summary>
        private string GetDomainFromToken()
        {
            var accessToken = Settings.AccessToken;
            var handler = new JwtSecurityTokenHandler();
            var tokens = handler.ReadToken(accessToken) as JwtSecurityToken;
            if (tokens != null)
            {
                var domains = tokens.Claims.FirstOrDefault(claim => claim.Type == "app_domains")?.Value;
                return domains;
            }
            LoginViewDataModel.RaiseError("Invalid token: domains are missing");
            return string.Empty;
        }
    }
}
