namespace MeasurementCommon.Storage.Repositories.Uncertainties.Views
{
    /// <summary>
    /// View that contains aggregated information about measurement point uncertainty budget.
    /// </summary>
    public sealed class MeasurementUncertaintyBudgetView 
    {
        /// <summary>
        /// Identifier of uncertainty budget.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Display name of the budget.
        /// </summary>
        public string BudgetName { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Nullable; it can be absent even when the budget exists.
        /// </summary>
        public double? Mu { get; set; }
    }
}
