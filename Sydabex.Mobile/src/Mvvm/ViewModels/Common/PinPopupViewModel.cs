/*
 * Backs a popup for setting a PIN, stored as the password of every user record matching the
 * username passed in. InitializeAsync reads the username and whether a PIN is required, checks
 * whether a password already exists and may prefill the entry. ChangePinCommand saves the entry
 * and marks it saved. When a PIN is required, the close command stays disabled until a save
 * succeeds, and closing then announces PinCreated over MessagingCenter.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.NavigationServices;
using Sydabex.Services.Services.Application.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Common
{
    public class PinPopupViewModel : BaseViewModel
    {
        private string _newPin;
        private bool _isPinExist;
        private string _username;
        private bool _isNewPinSaved;
        private bool _isPinRequired;
        private SydabexCommand _changePinCommand;
        private SydabexCommand _closePopupCommand;

        public override async Task InitializeAsync(INavigationData navigationData)
        {
            // navigationData is dereferenced without a null check, so callers must pass a
            // PinPopupViewNavigationModel.
            var navigationModel = navigationData.GetDataOfType<PinPopupViewNavigationModel>();
            _username = navigationModel.Username;
            _isPinRequired = navigationModel.IsPinRequired;
            // The Cancel button bound before the flag was set; it reads Close's can-execute again.
            ClosePopupCommand.ChangeCanExecute();
            IsPinExist = await DependencyResolver.Resolve<IUserService>().IsPasswordExistAsync(_username);
            // The entry is cleared before the optional prefill, so it starts empty when a password
            // exists or the token holds fewer than four digits.
            NewPin = string.Empty;
            if (!IsPinExist && Settings.AccessToken.IsNotNullOrWhiteSpace())
            {
                // Keeps only the digit characters in order: a token "ab12c3d45" yields "12345",
                // and the entry is prefilled with "1234".
                var digits = new string(Settings.AccessToken.Where(char.IsDigit).ToArray());
                if (digits.Length >= 4)
                {
                    NewPin = digits.Substring(0,4);
                }
            }
        }

        public string NewPin
        {
            get => _newPin;
            set
            {
                if (value == _newPin)
                {
                    return;
                }

                _newPin = value;
                OnPropertyChanged();
            }
        }

        public bool IsNewPinSaved
        {
            get => _isNewPinSaved;
            set
            {
                if (value == _isNewPinSaved)
                {
                    return;
                }

                _isNewPinSaved = value;
                OnPropertyChanged();
            }
        }

        public bool IsPinExist
        {
            get => _isPinExist;
            set
            {
                if (value == _isPinExist)
                {
                    return;
                }

                _isPinExist = value;
                OnPropertyChanged();
            }
        }

        public SydabexCommand ClosePopupCommand => _closePopupCommand ?? (_closePopupCommand = new SydabexCommand(async () =>
        {
            if (_isPinRequired)
            {
                MessagingCenter.Send<BaseViewModel>(this, MessagingEnum.PinCreated.ToString("G"));
            }
            await NavigationService.PopPopupAsync();
        }, () => !_isPinRequired || _isNewPinSaved));

        public SydabexCommand ChangePinCommand => _changePinCommand ?? (_changePinCommand = new SydabexCommand(async () =>
        {
            await ExecuteAsync(async () =>
            {
                await ChangePinAsync();
            }, false, true);
        }));

        private async Task ChangePinAsync()
        {
            // An empty or whitespace entry returns without saving, so IsNewPinSaved stays false
            // and a required popup cannot be closed.
            if (NewPin.IsNullOrWhiteSpace())
            {
                return;
            }
            
            var userService = DependencyResolver.Resolve<IUserService>();
            var users = await userService.GetUsersAsync(_username);
            // No matching users also returns early, leaving the saved flag unset.
            if (!users.IsAny())
            {
                return;
            }
            
            foreach (var user in users)
            {
                await userService.UpdatePasswordAsync(user.Id, NewPin);
            }
            // Set only after every matching user was updated; ChangeCanExecute then lets the bound
            // close button re-evaluate and enable itself.
            IsNewPinSaved = true;
            ClosePopupCommand.ChangeCanExecute();
        }
    }
}
