/*
 * Matches uncertainty budgets for one site by equality on SiteId. Like the company, parameter and
 * technique filters, it compares a single id and nothing else.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.UncertaintyBudgets
{
    public class UncertaintyBudgetBySiteSpecification : Specification<UncertaintyBudget>
    {
        private readonly int _siteId;

        public UncertaintyBudgetBySiteSpecification(int siteId)
        {
            _siteId = siteId;
        }

        public override Expression<Func<UncertaintyBudget, bool>> ToExpression()
        {
            return uncertaintyBudget => uncertaintyBudget.SiteId == _siteId;
        }
    }
}
