using System;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Localization.Properties;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;

namespace Sydabex.Mobile.Mvvm.ViewModels.Alerts
{
    /// <summary>
    /// Popup with a message and an accept button; a confirmation alert also shows a cancel
    /// button. Either button closes this popup first and then runs the sender's delegate, so a
    /// delegate may open further popups.
    /// </summary>
    public class AlertViewModel : BaseViewModel
    {
        private string _title;
        private string _message;
        private string _acceptTitle;
        private string _dismissTitle;
        private bool _isConfirmationAlert;
        private Func<Task> _acceptDelegate;
        private Func<Task> _cancelDelegate;
        private SydabexCommand _acceptCommand;
        private SydabexCommand _cancelPopupCommand;

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<AlertViewNavigationModel>();

            // Blank titles fall back to the localized defaults, so no button or header is empty.
            Title = data.Title.IsNullOrWhiteSpace() ? Resources.Common_Alert : data.Title;
            Message = data.Message;
            AcceptTitle = data.AcceptTitle.IsNullOrWhiteSpace() ? Resources.Common_Ok : data.AcceptTitle;
            DismissTitle = data.DismissTitle.IsNullOrWhiteSpace() ? Resources.Common_Cancel : data.DismissTitle;
            IsConfirmationAlert = data.IsConfirmationAlert;
            _acceptDelegate = data.AcceptDelegate;
            _cancelDelegate = data.CancelDelegate;

            return base.InitializeAsync(navigationData);
        }

        public string Title
        {
            get => _title;
            set { _title = value; OnPropertyChanged(); }
        }

        public string Message
        {
            get => _message;
            set { _message = value; OnPropertyChanged(); }
        }

        public string AcceptTitle
        {
            get => _acceptTitle;
            set { _acceptTitle = value; OnPropertyChanged(); }
        }

        public string DismissTitle
        {
            get => _dismissTitle;
            set { _dismissTitle = value; OnPropertyChanged(); }
        }

        public bool IsConfirmationAlert
        {
            get => _isConfirmationAlert;
            set { _isConfirmationAlert = value; OnPropertyChanged(); }
        }

        public SydabexCommand AcceptCommand => _acceptCommand ?? (_acceptCommand = new SydabexCommand(async () =>
        {
            await NavigationService.PopPopupAsync(viewModel: this);

            // The delegate runs as any command does, in a scope of its own and with its errors shown.
            await ExecuteAsync(_acceptDelegate);
        }));

        public SydabexCommand CancelPopupCommand => _cancelPopupCommand ?? (_cancelPopupCommand = new SydabexCommand(async () =>
        {
            await NavigationService.PopPopupAsync(viewModel: this);

            // As the accept's, in a scope of its own and with its errors shown.
            await ExecuteAsync(_cancelDelegate);
        }));
    }
}
