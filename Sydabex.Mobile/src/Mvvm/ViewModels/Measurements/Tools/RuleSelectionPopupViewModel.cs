/*
 * Shows a popup where the user picks one rule selection scope from a list supplied on navigation.
 * Choosing a scope broadcasts it as the SelectionRuleScopeSelected message, with this view model
 * as a BaseViewModel sender, and then closes the popup. The screen that opened the popup receives
 * the choice by subscribing to that message. Closing without choosing sends nothing.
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
    public class RuleSelectionPopupViewModel : BaseViewModel
    {
        private ObservableCollection<RuleSelectionScopeDataModel> _ruleSelectionScopes;
        private Command<RuleSelectionScopeDataModel> _selectionScopeSelectedCommand;

        public Command<RuleSelectionScopeDataModel> SelectionScopeSelectedCommand
        {
            get
            {
                return _selectionScopeSelectedCommand ?? (_selectionScopeSelectedCommand = new Command<RuleSelectionScopeDataModel>(async (scope) =>
                {
                    // The message is sent before the popup is popped, so subscribers get the scope
                    // even if popping fails.
                    MessagingCenter.Send<BaseViewModel, RuleSelectionScopeDataModel>(this, MessagingEnum.SelectionRuleScopeSelected.ToString("G"), scope);
                    await NavigationService.PopPopupAsync();
                }));
            }
        }

        public SydabexCommand ClosePopupCommand
        {
            get
            {
                // A new command is built on each read, unlike the cached selection command.
                return new SydabexCommand(async () =>
                    {
                        await ExecuteAsync(NavigationService.PopPopupAsync());
                    });
            }
        }

        public ObservableCollection<RuleSelectionScopeDataModel> RuleSelectionScopes
        {
            get { return _ruleSelectionScopes; }
            set
            {
                // This is a reference comparison. Assigning the same collection, or null when it
                // is already null, raises no change notification.
                if (value == _ruleSelectionScopes)
                {
                    return;
                }

                _ruleSelectionScopes = value;
                OnPropertyChanged(nameof(RuleSelectionScopes));
            }
        }

        public override Task InitializeAsync(INavigationData navigationData)
        {
            var data = navigationData.GetDataOfType<RuleSelectionPopupViewNavigationModel>();
            RuleSelectionScopes = data.RuleSelectionScopes;
            return base.InitializeAsync(navigationData);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Clearing goes through the setter, so bound views are notified unless the list was
            // already null.
            RuleSelectionScopes = null;
        }
    }
}
