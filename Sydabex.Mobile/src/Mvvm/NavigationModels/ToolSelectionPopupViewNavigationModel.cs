/*
 * Popup payload holding an observable collection of tool selection scopes, so adding or removing
 * scopes raises collection change events.
 */
using System.Collections.ObjectModel;
using Sydabex.Mobile.Mvvm.DataModels.Tools;
using Sydabex.Mobile.Mvvm.NavigationModels.Base;

namespace Sydabex.Mobile.Mvvm.NavigationModels
{
    public class ToolSelectionPopupViewNavigationModel : BaseNavigationData
    {
        public ObservableCollection<ToolSelectionScopeDataModel> ToolSelectionScopes { get; set; }
    }
}
