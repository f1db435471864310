namespace MeasurementCommon.Storage.Repositories.Uncertainties.Views
{
    /// <summary>
    /// View that contains information about last used uncertainty budget for current measurement point.
    /// </summary>
    public sealed class LastMeasurementUncertaintyBudgetView
    {
        /// <summary>
        /// Identifier of the uncertainty budget.
        /// </summary>
        public int? Id { get; set; }
        /// <summary>
        /// Display name of the last used budget.
        /// </summary>
        public string BudgetName { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// Nullable, so it can be empty when no budget was used.
        /// </summary>
        public double? Mu { get; set; }
    }
}
