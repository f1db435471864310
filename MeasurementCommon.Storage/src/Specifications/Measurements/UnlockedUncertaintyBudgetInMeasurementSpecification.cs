/*
 * Matches measurements whose uncertainty budget is not locked. It takes no constructor arguments,
 * so every instance applies the same test on LockUncertaintyBudget.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class UnlockedUncertaintyBudgetInMeasurementSpecification : Specification<Measurement>
    {
        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            return measurement => !measurement.LockUncertaintyBudget;
        }
    }
}
