/*
 * Matches the one uncertainty budget with the given Id, for fetching a single budget. Unlike the
 * other budget filters, it ignores company, site, dates and parameter.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.UncertaintyBudgets
{
    public class UncertaintyBudgetSpecification : Specification<UncertaintyBudget>
    {
        private readonly int _uncertaintyBudgetId;

        public UncertaintyBudgetSpecification(int uncertaintyBudgetId)
        {
            _uncertaintyBudgetId = uncertaintyBudgetId;
        }

        public override Expression<Func<UncertaintyBudget, bool>> ToExpression()
        {
            return uncertaintyBudget => uncertaintyBudget.Id == _uncertaintyBudgetId;
        }
    }
}
