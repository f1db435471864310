/*
 * Matches uncertainty budgets that are active on a given client date.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.UncertaintyBudgets
{
    public class UncertaintyBudgetByClientDateSpecification : Specification<UncertaintyBudget>
    {
        public UncertaintyBudgetByClientDateSpecification(DateTime clientDate)
        {
            _clientDate = clientDate;
        }

        public override Expression<Func<UncertaintyBudget, bool>> ToExpression()
        {
            // Both bounds are inclusive: a budget matches when ActivationDate ≤ clientDate ≤
            // ExpirationDate. A budget whose ExpirationDate equals the client date to the tick
            // still matches; one that expires a tick earlier does not.
            return uncertaintyBudget => uncertaintyBudget.ExpirationDate >= _clientDate && uncertaintyBudget.ActivationDate <= _clientDate;
        }

        private readonly DateTime _clientDate;
    }
}
