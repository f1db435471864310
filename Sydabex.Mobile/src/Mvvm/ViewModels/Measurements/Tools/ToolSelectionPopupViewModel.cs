/*
 * Shows a popup where the user picks one tool selection scope from a list passed in on navigation.
 * Selecting a scope sends it as the SelectionToolScopeSelected message, with this view model as a
 * BaseViewModel sender, and then pops the popup. The opener gets the result only by subscribing to
 * that message. The close command pops the popup and sends nothing.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Sydabex.Mobile.Enums;
using Sydabex.Mobile.Mvvm.Command;
using Sydabex.Mobile.Mvvm.DataModels.Tools;
using Sydabex.Mobile.Mvvm.NavigationModels;
using Sydabex.Mobile.Mvvm.ViewModels.Common;
using Sydabex.Mobile.NavigationServices;
using Xamarin.Forms;

namespace Sydabex.Mobile.Mvvm.ViewModels.Measurements.Tools
{
    public class ToolSelectionPopupViewModel : BaseViewModel
    {
        private ObservableCollection<ToolSelectionScopeDataModel> _toolSelectionScopes;
        private Command<ToolSelectionScopeDataModel> _selectionScopeSelectedCommand;

        public Command<ToolSelectionScopeDataModel> SelectionScopeSelectedCommand
        {
            get
            {
                return _selectionScopeSelectedCommand ?? (_selectionScopeSelectedCommand = new Command<ToolSelectionScopeDataModel>(async (scope) =>
                {
                    // The scope is broadcast before popping, so listeners receive it even if
                    // closing the popup fails.
                    MessagingCenter.Send<BaseViewModel, ToolSelectionScopeDataModel>(this, MessagingEnum.SelectionToolScopeSelected.ToString("G"), scope);
                    await NavigationService.PopPopupAsync();
                }));
            }
        }

        public SydabexCommand ClosePopupCommand
        {
            get
            {
                // A fresh command object is created each time this property is read.
                return new SydabexCommand(async () =>
                {
                    await ExecuteAsync(NavigationService.PopPopupAsync());
                });
            }
        }

        public ObservableCollection<ToolSelectionScopeDataModel> ToolSelectionScopes
        {
            get { return _toolSelectionScopes; }
            set
            {
                // There is no equality check here. Every assignment, including the same collection
                // or null, raises PropertyChanged.
                _toolSelectionScopes = value;
                OnPropertyChanged(nameof(ToolSelectionScopes));
            }
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<ToolSelectionPopupViewNavigationModel>();
            // The navigation data must carry a ToolSelectionPopupViewNavigationModel, and its list
            // is shown as is.
            ToolSelectionScopes = data.ToolSelectionScopes;
            return base.InitializeAsync(navigationData);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            ToolSelectionScopes = null;
        }
    }
}
