/*
 * Matches uncertainty budgets whose ParameterId equals the given parameter id. It compares the
 * budget's own key, whereas UncertaintyBudgetByToolTypeSpecification has to reach into the
 * Parameter navigation.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.UncertaintyBudgets
{
    public class UncertaintyBudgetByParameterSpecification : Specification<UncertaintyBudget>
    {
        public UncertaintyBudgetByParameterSpecification(int parameterId)
        {
            _parameterId = parameterId;
        }

        public override Expression<Func<UncertaintyBudget, bool>> ToExpression()
        {
            return uncertaintyBudget => uncertaintyBudget.ParameterId == _parameterId;
        }

        private readonly int _parameterId;
    }
}
