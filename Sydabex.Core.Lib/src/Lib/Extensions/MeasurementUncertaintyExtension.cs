namespace Sydabex.Core.Lib.Extensions
{
    public static class MeasurementUncertaintyExtension
    {
        /// <summary>
        /// The measurement uncertainty is undefined while none could be calculated.
        /// </summary>
        public static bool IsMuUndefined(this double? calculatedUncertainty)
        {
            return !calculatedUncertainty.HasValue || double.IsNaN(calculatedUncertainty.Value);
        }

        /// <summary>
        /// The MU button shows danger when an uncertainty budget is assigned but gives no uncertainty.
        /// </summary>
        public static bool IsMuButtonDanger(this bool muUndefined, int? uncertaintyBudgetId)
        {
            return muUndefined && uncertaintyBudgetId.HasValue;
        }
    }
}
