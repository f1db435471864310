/*
 * Matches uncertainty budgets owned by one company through CompanyId. Nothing else is checked, so
 * dates, site, technique and parameter each need their own specification from this folder.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.UncertaintyBudgets
{
    public class UncertaintyBudgetByCompanySpecification : Specification<UncertaintyBudget>
    {
        private readonly int _companyId;

        public UncertaintyBudgetByCompanySpecification(int companyId)
        {
            _companyId = companyId;
        }

        public override Expression<Func<UncertaintyBudget, bool>> ToExpression()
        {
            return uncertaintyBudget => uncertaintyBudget.CompanyId == _companyId;
        }
    }
}
