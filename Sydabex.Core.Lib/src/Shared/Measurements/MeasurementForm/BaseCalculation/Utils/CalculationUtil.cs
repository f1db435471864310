namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Utils
{
    using System.Collections.Generic;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interfaces;

    public static class CalculationUtil
    {
        /// <summary>
        /// Passes every item, in order, to a new builder and returns what it builds.
        /// </summary>
        public static TResult ComposeCalculationParameter<TResult, TBuilder, TItem>(IEnumerable<TItem> items)
            where TBuilder : ICalculationParametersBuilder<TResult, TItem>, new()
        {
            var builder = new TBuilder();
            foreach (var item in items)
            {
                builder.Add(item);
            }

            return builder.Build();
        }
    }
}
