/*
 * Matches uncertainty budgets for one technique by equality on TechniqueId. Dates, site and
 * company are not considered, so budgets of every period and owner with that technique match.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.UncertaintyBudgets
{
    public class UncertaintyBudgetByTechniqueSpecification : Specification<UncertaintyBudget>
    {
        private readonly int _techniqueId;

        public UncertaintyBudgetByTechniqueSpecification(int techniqueId)
        {
            _techniqueId = techniqueId;
        }

        public override Expression<Func<UncertaintyBudget, bool>> ToExpression()
        {
            return uncertaintyBudget => uncertaintyBudget.TechniqueId == _techniqueId;
        }
    }
}
