/*
 * Serves the login screen: it lists sign-in domains, authorizes with a password or single sign-on,
 * and logs out. On each call it checks internet availability to choose between the online and
 * offline login models. After a successful login it writes the chosen domain's company, employee
 * and feature flags into the shared App and Settings state, then creates or updates the local user
 * record so later offline logins can match it. The order matters because the user upsert reads
 * App.CurrentCompanyId and App.CurrentEmployeeId, which only the domain update sets.
 */
using IdentityModel.OidcClient;
using Sydabex.Core;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Data.Views.Companies;
using Sydabex.Data.Views.Employees;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Helpers;
using Sydabex.Mobile.Synchronization.Services.Managers;
using Sydabex.Services.Services.Application.Interfaces;
using Sydabex.Services.Services.Companies;
using Sydabex.Services.Services.Companies.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Logins
{
    public class LoginPageModel : BaseModel
    {
        public OnlineLoginModel OnlineLoginModel { get; set; }
        public OfflineLoginModel OfflineLoginModel { get; set; }

        /// <summary>
        /// Both sub-models are created up front. Dispose sets them to null, so calling any login
        /// method after Dispose throws a NullReferenceException.
        /// </summary>
        public LoginPageModel()
        {
            OfflineLoginModel = new OfflineLoginModel();
            OnlineLoginModel = new OnlineLoginModel();
        }

        public async Task<DomainListModel> GetDomainsAsync(string username, string password)
        {
            DomainListModel result;

            if (NetworkStatus.InternetAvailable())
            {
                result = await OnlineLoginModel.GetDomainsAsync(username, password);
            }
            else
            {
                result = await OfflineLoginModel.GetDomainsAsync(username, password);
            }

            return result;
        }

        /// <summary>
        /// Online lookup uses only the username. The offline fallback runs the password-based local
        /// lookup with whatever password was given, which is null by default.
        /// </summary>
        public async Task<DomainListModel> GetSingleSignOnDomainsAsync(string username, string password = null)
        {
            DomainListModel result;

            if (NetworkStatus.InternetAvailable())
            {
                result = await OnlineLoginModel.GetSingleSignOnDomainsAsync(username);
            }
            else
            {
                result = await OfflineLoginModel.GetDomainsAsync(username, password);
            }

            return result;
        }

        public async Task<bool> IsSynchronizationConfiguredAsync()
        {
            // Reads App.CurrentEmployeeId, so the answer only means something after a login has
            // set that id.
            return await DependencyResolver.Resolve<IUserService>().IsSynchronizationConfiguredAsync(App.CurrentEmployeeId);
        }

        /// <summary>
        /// selectedDomain must not be null, because it is dereferenced immediately. A locked domain
        /// is rejected before any network check or credential call.
        /// </summary>
        public async Task<(bool Success, string ErrorMessage)> AuthorizeAsync(string username, string password, CompanyDomainModel selectedDomain)
        {
            if (selectedDomain.IsLocked)
            {
                return (Success: false, ErrorMessage: Resources.Sydabex_Employee_Was_Locked);
            }

            AuthorizeModel authResponseMessage;

            if (NetworkStatus.InternetAvailable())
            {
                authResponseMessage = await OnlineLoginModel.AuthorizeAsync(username, password, selectedDomain.Domain);
            }
            else
            {
                // The offline AuthorizeAsync returns a default model with IsError false and no
                // token, so this path always goes on to the settings update. Offline, the password
                // is checked only in GetDomainsAsync.
                authResponseMessage = await OfflineLoginModel.AuthorizeAsync(username, password);
            }

            if (authResponseMessage.IsError)
            {
                return (Success: false, ErrorMessage: authResponseMessage.ErrorString);
            }

            // A missing token, as on the offline path, is stored as Guid.Empty rather than null.
            App.AuthToken = authResponseMessage.AuthToken ?? Guid.Empty;

            // This must run first, because it sets App.CurrentEmployeeId and App.CurrentCompanyId,
            // which the next line and the user upsert read.
            await UpdateSettingsInfoByDomainAsync(selectedDomain, username);
            await UpsertUserInfoAsync(App.CurrentEmployeeId, username, password);

            return (Success: true, ErrorMessage: string.Empty);
        }

        /// <summary>
        /// selectedDomain is optional. When it is null, only the returned tokens are saved; App,
        /// Settings and the local user table are left untouched.
        /// </summary>
        public async Task<(bool Success, string ErrorMessage)> SingleSignOnAsync(string username, CompanyDomainModel selectedDomain = null)
        {
            if (selectedDomain != null && selectedDomain.IsLocked)
            {
                return (Success: false, ErrorMessage: Resources.Sydabex_Employee_Was_Locked);
            }

            AuthorizeModel authResponseMessage;

            if (NetworkStatus.InternetAvailable())
            {
                authResponseMessage = await OnlineLoginModel.SingleSignOnAsync(username);
            }
            else
            {
                // Single sign-on has no offline path, so a missing connection fails at once.
                return (Success: false, ErrorMessage: Resources.Common_InternetConnectionLost);
            }

            if (authResponseMessage.IsError)
            {
                return (Success: false, ErrorMessage: authResponseMessage.ErrorString);
            }

            // Null tokens are stored as empty strings, so Settings never holds null for them.
            Settings.AccessToken = authResponseMessage.AccessToken ?? string.Empty;
            Settings.RefreshToken = authResponseMessage.RefreshToken ?? string.Empty;
            Settings.IdentityToken = authResponseMessage.IdentityToken ?? string.Empty;

            if (selectedDomain != null)
            {
                await UpdateSettingsInfoByDomainAsync(selectedDomain, username);
                await UpsertSingleSignOnUserInfoAsync(App.CurrentEmployeeId, username);
            }

            return (Success: true, ErrorMessage: string.Empty);
        }

        /// <summary>
        /// Sets every session-wide value tied to the chosen company. The employee names change only
        /// when an employee view is found; otherwise the values from an earlier session remain. The
        /// culture is switched last, using the company's culture name.
        /// </summary>
        public async Task UpdateSettingsInfoByDomainAsync(CompanyDomainModel selectedDomain, string username)
        {
            App.CurrentDomain = selectedDomain.Domain;
            App.CurrentCompanyId = selectedDomain.CompanyId;
            App.CurrentEmployeeId = selectedDomain.EmployeeId;
            App.IncludeSydabexSpecifications = selectedDomain.IncludeSydabexSpecifications;
            App.UseNewToolSelectionRule = selectedDomain.UseNewToolSelectionRule;
            App.LimitToolBySite = selectedDomain.LimitToolBySite;
            App.IsSingleSignOnAvailable = selectedDomain.IsSingleSignOnAvailable;
            App.IsServiceProvider = selectedDomain.IsServiceProvider;

            Settings.IsSingleSignOnAvailable = selectedDomain.IsSingleSignOnAvailable;
            Settings.SelectedDomain = selectedDomain.Domain;

            var employee = await DependencyResolver.Resolve<IEmployeeService>().GetEmployeeFullNameViewAsync(selectedDomain.EmployeeId);

            if (employee != null)
            {
                var alias = employee.Alias;
                var fullName = Sydabex.Core.Lib.Utils.StringUtils.ComposeFullName(employee.FirstName, employee.LastName);
                // The alias is preferred when it has visible text. For example, alias " " with
                // first "Ann" and last "Lee" falls back to whatever ComposeFullName returns for
                // those two names.
                App.EmployeeAliasFullName = (string.IsNullOrWhiteSpace(alias) ? fullName : alias);
                App.EmployeeFullName = fullName;
            }

            // These remembered values are what CanLoginToSelectedCompany compares against on the
            // next login.
            Settings.LastLogedInUsername = username;
            Settings.LastLogedInCompanyName = selectedDomain.CompanyName;

            var companyService = DependencyResolver.Resolve<ICompanyService>();
            App.IsSponsored = await companyService.GetIsSponsoredAsync(selectedDomain.CompanyId);

            var currentCultureName = await companyService.GetCompanyCultureNameAsync(selectedDomain.CompanyId);
            App.ChangeCultureInfo(currentCultureName);
        }

        /// <summary>
        /// Updates the stored password only when a user exists for the employee and the password is
        /// non-blank. Every other case, including an existing user with a blank password, goes to
        /// CreateUserAsync. The lookup uses the employeeId argument, but creation uses the App
        /// company and employee ids.
        /// </summary>
        public async Task UpsertUserInfoAsync(int employeeId, string username, string password = null)
        {
            var userService = DependencyResolver.Resolve<IUserService>();
            var user = await userService.GetUserAsync(employeeId);
            if (user != null && password.IsNotNullOrWhiteSpace())
            {
                await userService.UpdatePasswordAsync(user.Id, password);
            }
            else
            {
                await userService.CreateUserAsync(App.CurrentCompanyId, App.CurrentEmployeeId, username, password);
            }
        }

        /// <summary>
        /// Returns true when a local user row for this employee already exists, or when another row
        /// with the same username supplies a password to copy. Returns false when a new row is
        /// created with a null password. Example: username "a" has rows for employees 5 and 7 and
        /// employeeId is 9, so a row for the current employee is created with the first row's
        /// password and the method returns true.
        /// </summary>
        public async Task<bool> UpsertSingleSignOnUserInfoAsync(int employeeId, string username)
        {
            var userService = DependencyResolver.Resolve<IUserService>();

            var users = await userService.GetUsersAsync(username);
            if (users.IsAny(user => user.EmployeeId == employeeId))
            {
                return true;
            }

            if (users.Any())
            {
                await userService.CreateUserAsync(App.CurrentCompanyId, App.CurrentEmployeeId, username, users.FirstOrDefault().Password);
                return true;
            }

            await userService.CreateUserAsync(App.CurrentCompanyId, App.CurrentEmployeeId, username, null);
            return false;
        }

        /// <summary>
        /// The first login, or a login back into the last company, is always allowed. Switching to
        /// a different company is allowed only when the sync manager reports no unsynchronized
        /// changes.
        /// </summary>
        public async Task<bool> CanLoginToSelectedCompany(string companyName)
        {
            if (string.IsNullOrWhiteSpace(Settings.LastLogedInCompanyName) || Settings.LastLogedInCompanyName == companyName)
            {
                return true;
            }

            return !await DependencyResolver.Resolve<ISyncManager>().IsUnsynchronizedChangesExistAsync();
        }

        /// <summary>
        /// Returns null when offline, so callers must handle a null result.
        /// </summary>
        public async Task<LogoutResult> LogoutAsync()
        {
            LogoutResult result = null;

            if (NetworkStatus.InternetAvailable())
            {
                result = await OnlineLoginModel.LogoutAsync();
            }

            return result;
        }

        /// <summary>
        /// Setting the sub-models to null makes any later call through this model throw.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            OfflineLoginModel = null;
            OnlineLoginModel = null;
        }
    }
}
