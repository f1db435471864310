using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities by/with following criteria:
    ///     - measurement uncertainty budget equals the given uncertainty budget id
    /// </summary>
    public class MeasurementByUncertaintyBudget : Specification<Measurement>
    {
        /// <summary>
        /// Uncertainty budget id to match against the measurement.
        /// </summary>
        private readonly int _uncertaintyBudgetId;

        public MeasurementByUncertaintyBudget(int uncertaintyBudgetId)
        {
            _uncertaintyBudgetId = uncertaintyBudgetId;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // When the measurement has no budget assigned, it does not match any id.
            return measurement =>
                measurement.UncertaintyBudgetId == _uncertaintyBudgetId;
        }
    }
}
