/*
 * Declares read queries for uncertainty budgets and their components. It does not extend
 * IBaseMeasurementRepository. Budgets can be found by tool, by id or ids, or through a
 * Specification<UncertaintyBudget>. Two members return the ids of applicable budgets for a
 * technique, company and client date.
 */
using Sydabex.Core.Lib.Measurements.Uncertainty;
using Sydabex.Core.Lib.Specifications;
using MeasurementCommon.Domain.Models.Uncertainties;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Uncertainties.Interfaces
{
    public interface IUncertaintyRepository
    {
        Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyByToolAsync(int toolId);
        /// <summary>
        /// Returns a nullable id, so callers must handle the case where no value is returned.
        /// </summary>
        Task<int?> GetUncertaintyBudgetIdByToolIdAsync(int toolId);
        Task<int[]> GetApplicableUncertaintyIdsByParameterAsync(int techniqueId, int parameterId, int companyId, System.DateTime clientDate);
        Task<UncertaintyBudgetView> GetUncertaintyBudgetViewAsync(int uncertaintyBudgetId);
        /// <summary>
        /// Compared with the parameter-based lookup above, this one also takes a UUT tool type id
        /// and a site id.
        /// </summary>
        Task<int[]> GetApplicableUncertaintyIdsAsync(int techniqueId, int uutToolTypeId, int companyId, int siteId, System.DateTime clientDate);
        /// <summary>
        /// The caller builds the Specification&lt;UncertaintyBudget&gt;; this list form and the
        /// single-view form at the end of the interface share that parameter type.
        /// </summary>
        Task<List<MeasurementUncertaintyBudgetView>> GetApplicableUncertaintiesAsync(Specification<UncertaintyBudget> specification);
        Task<List<UncertaintyComponentView>> GetUncertaintyComponentViewsAsync(int uncertaintyBudgetId);
        Task<List<UncertaintyBudgetView>> GetUncertaintyBudgetViewsAsync(int[] uncertaintyBudgetIds);
        Task<List<UncertaintyComponentParameterView>> GetUncertaintyComponentParametersAsync(int uncertaintyBudgetId);
        Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyBudgetViewAsync(Specification<UncertaintyBudget> specification);
    }
}
