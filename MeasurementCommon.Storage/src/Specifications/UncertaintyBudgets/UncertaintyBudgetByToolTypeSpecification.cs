/*
 * Matches uncertainty budgets whose Parameter has the given ToolTypeId, so the filter passes
 * through the Parameter navigation instead of a column on the budget.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.UncertaintyBudgets
{
    public class UncertaintyBudgetByToolTypeSpecification : Specification<UncertaintyBudget>
    {
        private readonly int _toolTypeId;

        public UncertaintyBudgetByToolTypeSpecification(int toolTypeId)
        {
            _toolTypeId = toolTypeId;
        }

        public override Expression<Func<UncertaintyBudget, bool>> ToExpression()
        {
            // Parameter has no null check. When run in memory, each budget must have its Parameter
            // set.
            return uncertaintyBudget => uncertaintyBudget.Parameter.ToolTypeId == _toolTypeId;
        }
    }
}
