/*
 * Pairs a RuleSelectionScope value with the name shown for it, notifying through BaseDataModel
 * only when either value actually changes.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Mobile.DataModels;

namespace Sydabex.Mobile.Mvvm.DataModels.Tools
{
    public sealed class RuleSelectionScopeDataModel : BaseDataModel
    {
        private string _selectedScopeName;

        public string SelectedScopeName
        {
            get { return _selectedScopeName; }
            set
            {
                if (value == _selectedScopeName)
                    return;

                _selectedScopeName = value;
                OnPropertyChanged(nameof(SelectedScopeName));
            }
        }

        private RuleSelectionScope _selectionScope;

        public RuleSelectionScope SelectionScope
        {
            get { return _selectionScope; }
            set
            {
                if (value == _selectionScope)
                    return;

                _selectionScope = value;
                OnPropertyChanged(nameof(SelectionScope));
            }
        }

        public RuleSelectionScopeDataModel(RuleSelectionScope selectionScope, string selectedScopeName)
        {
            // The constructor goes through the setters, so the equality checks apply: a scope
            // equal to the enum default or a null name leaves the field untouched and raises
            // nothing.
            SelectionScope = selectionScope;
            SelectedScopeName = selectedScopeName;
        }
    }
}
