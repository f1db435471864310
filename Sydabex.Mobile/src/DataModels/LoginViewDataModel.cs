/*
 * Holds the login screen's state: username and password inside ValidatableObject wrappers, the
 * employee domain list and selected domain, several flags, the error text and the app version.
 * Each setter compares the new value with the field using == and raises a change notification only
 * when they differ. The constructor creates both wrappers and fills in values from Settings,
 * SetValidationRules attaches the rules, and IsValid later runs them through Validate. RaiseError
 * and ClearError change IsError and ErrorString together. Dispose clears the domain list and the
 * selection once base disposal has run.
 */
using System.Collections.ObjectModel;
using Sydabex.Authorization.Enums;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.Mvvm.Validation.Rules;
using Sydabex.Mobile.Mvvm.Models.Logins;
using Sydabex.Mobile.Mvvm.Validation.Base;
using Sydabex.Localization.Properties;

namespace Sydabex.Mobile.DataModels
{
    /// <summary>
    /// Login screen state: credentials with validation, domain choice and error display.
    /// </summary>
    public class LoginViewDataModel : BaseDataModel
    {
        /// <summary>
        /// The domain picked from EmployeeDomain; Dispose sets it back to null.
        /// </summary>
        private CompanyDomainModel _selectedEmployeeDomain;
        private ValidatableObject<string> _username;
        private bool _employeeDomainLoaded;
        private bool _isPasswordVisible;
        private ValidatableObject<string> _password;
        private string _errorString;
        private bool _isError;
        private bool _isSingleSignInEnabled;
        /// <summary>
        /// Holds the enum's default value until the constructor assigns
        /// AuthorizationType.Undefined, and the setter raises a change only if those two values
        /// differ.
        /// </summary>
        private AuthorizationType _authorizationType;
        private bool _isPinCanChanged;
        private bool _isReloadDomainsEnabled;
        private string _appVersion;
        /// <summary>
        /// Starts as an empty collection, so the domain list has an instance before any domains are
        /// loaded; after Dispose the getter returns null.
        /// </summary>
        private ObservableCollection<CompanyDomainModel> _employeeDomain = new ObservableCollection<CompanyDomainModel>();

        /// <summary>
        /// Base disposal runs first, then domains are dropped; both setters still raise change
        /// notifications.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            EmployeeDomain = null;
            SelectedEmployeeDomain = null;
        }

        public ValidatableObject<string> Username
        {
            get { return _username; }
            set
            {
                // Compares by reference; a new wrapper always raises a change.
                if (value == _username)
                    return;

                _username = value;
                OnPropertyChanged();
            }
        }

        public string AppVersion
        {
            get { return _appVersion; }
            set
            {
                // String == compares contents, so setting a different string instance with the
                // same text raises no change.
                if (value == _appVersion)
                    return;

                _appVersion = value;
                OnPropertyChanged();
            }
        }

        public ValidatableObject<string> Password
        {
            get { return _password; }
            set
            {
                if (value == _password)
                    return;

                _password = value;
                OnPropertyChanged();
            }
        }

        public AuthorizationType AuthorizationType
        {
            get { return _authorizationType; }
            set
            {
                // Enum values compare by value, so assigning the current value again raises no
                // change.
                if (value == _authorizationType)
                    return;

                _authorizationType = value;
                OnPropertyChanged();
            }
        }

        public string ErrorString
        {
            get { return _errorString; }
            set
            {
                // When RaiseError is called again with the same text after quote stripping,
                // ErrorString raises no change; only IsError can change.
                if (value == _errorString)
                    return;

                _errorString = value;
                OnPropertyChanged();
            }
        }

        public bool IsSingleSignInEnabled
        {
            get { return _isSingleSignInEnabled; }
            set
            {
                if (value == _isSingleSignInEnabled)
                    return;

                _isSingleSignInEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsReloadDomainsEnabled
        {
            get { return _isReloadDomainsEnabled; }
            set
            {
                if (value == _isReloadDomainsEnabled)
                    return;

                _isReloadDomainsEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool IsPasswordVisible
        {
            get { return _isPasswordVisible; }
            set
            {
                if (value == _isPasswordVisible)
                    return;

                _isPasswordVisible = value;
                OnPropertyChanged();
            }
        }

        public bool IsPinCanChanged
        {
            get { return _isPinCanChanged; }
            set
            {
                if (value == _isPinCanChanged)
                    return;

                _isPinCanChanged = value;
                OnPropertyChanged();
            }
        }

        public bool IsError
        {
            get { return _isError; }
            set
            {
                if (value == _isError)
                    return;

                _isError = value;
                OnPropertyChanged();
            }
        }

        public bool EmployeeDomainLoaded
        {
            get { return _employeeDomainLoaded; }
            set
            {
                if (value == _employeeDomainLoaded)
                    return;

                _employeeDomainLoaded = value;
                OnPropertyChanged();
            }
        }

        public CompanyDomainModel SelectedEmployeeDomain
        {
            get { return _selectedEmployeeDomain; }
            set
            {
                // Picking the domain that is already selected raises no change.
                if (value == _selectedEmployeeDomain)
                    return;

                _selectedEmployeeDomain = value;
                OnPropertyChanged();
            }
        }

        public ObservableCollection<CompanyDomainModel> EmployeeDomain
        {
            get { return _employeeDomain; }
            set
            {
                // Only replacing the whole collection goes through this setter; adding or removing
                // items in the current collection is reported through ObservableCollection's own
                // collection-changed event.
                if (value == _employeeDomain)
                    return;

                _employeeDomain = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Prefills the last signed-in username so the user only enters the password.
        /// </summary>
        public LoginViewDataModel()
        {
            // Both wrappers must exist before the Username.Value assignment below, which
            // dereferences Username.
            Username = new ValidatableObject<string>();
            Password = new ValidatableObject<string>();
            AuthorizationType = AuthorizationType.Undefined;

            // A stored name that is empty or only whitespace is skipped, so Username.Value keeps
            // the wrapper's initial value.
            if (!string.IsNullOrWhiteSpace(Settings.LastLogedInUsername))
            {
                Username.Value = Settings.LastLogedInUsername;
            }

            // Read once at construction; a later change to Settings.AppVersion does not reach this
            // property.
            AppVersion = Settings.AppVersion;
        }

        /// <summary>
        /// Username must be non-empty and an email; password must be non-empty.
        /// </summary>
        public void SetValidationRules()
        {
            Username.AddValidationRules(
                new IsNotNullOrEmptyRule<string>() { ValidationMessage = Resources.Sydabex_Login_EmptyMessageValidation },
                new IsEmailRule() { ValidationMessage = Resources.Sydabex_Login_EmailValidation }
                );

            // The password gets a single non-empty rule, so any non-empty text passes it.
            Password.AddValidationRule(
                new IsNotNullOrEmptyRule<string>() { ValidationMessage = Resources.Sydabex_Login_PasswordValidation }
                );
        }

        /// <summary>
        /// IsError is set even for a null message, and then the earlier ErrorString is left as is.
        /// </summary>
        public void RaiseError(string errorMessage)
        {
            // IsError is set before the null check, so the error state is shown even when no
            // message is given.
            IsError = true;
            if (errorMessage == null)
            {
                return;
            }
            // Quotes are stripped, so a message of "Bad" in quotes shows as Bad.
            ErrorString = errorMessage.Replace("\"", string.Empty);
        }

        public void ClearError()
        {
            // Resets to an empty string, not null, so after RaiseError(null) and then ClearError,
            // ErrorString is empty.
            IsError = false;
            ErrorString = string.Empty;
        }

        /// <summary>
        /// &amp;&amp; stops early, so the password is not validated while the username fails.
        /// </summary>
        public bool IsValid()
        {
            // For example, an empty username makes this return false with only the username's
            // messages set, and those from the password appear once the username passes.
            return Username.Validate() && Password.Validate();
        }
    }
}
