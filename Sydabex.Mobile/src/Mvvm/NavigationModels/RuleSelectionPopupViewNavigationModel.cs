/*
 * Popup payload holding an observable collection of rule selection scopes, so adding or removing
 * scopes raises collection change events.
 */
using System.Collections.ObjectModel;
using Sydabex.Mobile.Mvvm.DataModels.Tools;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class RuleSelectionPopupViewNavigationModel : BaseNavigationData
    {
        public ObservableCollection<RuleSelectionScopeDataModel> RuleSelectionScopes { get; set; }
    }
}
