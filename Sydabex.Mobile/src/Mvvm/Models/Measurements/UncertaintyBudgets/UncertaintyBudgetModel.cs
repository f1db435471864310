using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Mvvm.Models.Measurements.UncertaintyBudgets
{
    /// <summary>
    /// One entry of the uncertainty budget picker. Id 0 is the manual-entry row and -1 the value
    /// from the last service; Value holds that last-service value as displayed.
    /// </summary>
    public class UncertaintyBudgetModel
    {
        public int? Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public UncertaintyBudgetType BudgetType { get; set; }

        public bool Selected { get; set; }

        public string Value { get; set; }
    }
}
