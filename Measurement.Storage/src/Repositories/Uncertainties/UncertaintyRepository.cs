/*
 * Reads uncertainty budgets and their components through the measurement unit of work and projects
 * them into view objects, with no writes. Each method starts from a queryable source on one
 * repository of the unit of work, narrows it with Where filters, shapes it with a Select
 * projection, and runs it through an asynchronous EF Core operator. Budget applicability depends
 * on a validity window. Tool lookups require ExpirationDate to be after the current UTC time,
 * while lookups by technique test the caller's clientDate against both ends inclusively.
 * Single-item lookups return null when nothing matches, and list lookups return empty collections.
 */
using MeasurementCommon.Domain.Models.Uncertainties;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Uncertainties.Interfaces;
using MeasurementCommon.Storage.Repositories.Uncertainties.Views;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Measurements.Uncertainty;
using Sydabex.Core.Lib.Models.Uncertainties;
using Sydabex.Core.Lib.Specifications;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Uncertainties
{
    public class UncertaintyRepository : IUncertaintyRepository
    {
        /// <summary>
        /// The unit of work that supplies the tool, budget and component repositories; every query
        /// in this class reads through it.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        /// <summary>
        /// The unit of work is stored as passed, with no null check, and shared by all the query
        /// methods.
        /// </summary>
        public UncertaintyRepository(IMeasurementUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns the tool's budget only while it is unexpired. A tool with no budget id, or whose
        /// budget's ExpirationDate is at or before DateTime.UtcNow, yields null. The id filter runs
        /// first, so the (int) cast in the projection never sees a null.
        /// </summary>
        public async Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyByToolAsync(int toolId)
        {
            return await _uow.ToolRepository.GetEntityAsSource(toolId)
                .Where(item => item.UncertaintyBudgetId != null)
                .Where(item => item.UncertaintyBudget.ExpirationDate > DateTime.UtcNow)
                .Select(item => new MeasurementUncertaintyBudgetView
                {
                    Id = (int)item.UncertaintyBudgetId,
                    BudgetName = item.UncertaintyBudget.BudgetName,
                    Comments = item.UncertaintyBudget.Comments
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Like the method above, but returns only the id. When the budget is filtered out,
        /// FirstOrDefaultAsync gives null for the int? result. The comparison is strict, so a
        /// budget expiring exactly at the query instant counts as expired.
        /// </summary>
        public async Task<int?> GetUncertaintyBudgetIdByToolIdAsync(int toolId)
        {
            return await _uow.ToolRepository.GetEntityAsSource(toolId)
                .Where(item => item.UncertaintyBudget.ExpirationDate > DateTime.UtcNow)
                .Select(item => item.UncertaintyBudgetId)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Collects the ids of budgets matching technique, parameter and company whose window
        /// contains clientDate inclusively. For example, with ActivationDate on day 1 and
        /// ExpirationDate on day 10, a clientDate on day 1 or day 10 matches but day 11 does not.
        /// Returns an empty array when nothing matches.
        /// </summary>
        public async Task<int[]> GetApplicableUncertaintyIdsByParameterAsync(int techniqueId, int parameterId, int companyId, DateTime clientDate)
        {
            return await _uow.UncertaintyBudgetRepository.Source
                .Where(item => item.TechniqueId == techniqueId)
                .Where(item => item.ParameterId == parameterId)
                .Where(item => item.CompanyId == companyId)
                .Where(item => item.ExpirationDate >= clientDate)
                .Where(item => item.ActivationDate <= clientDate)
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        /// <summary>
        /// Projects the budget's statistical settings into a view, or null when no entity matches
        /// the id. Unlike the tool lookups, no expiration check is applied here.
        /// </summary>
        public async Task<UncertaintyBudgetView> GetUncertaintyBudgetViewAsync(int uncertaintyBudgetId)
        {
            return await _uow.UncertaintyBudgetRepository.GetEntityAsSource(uncertaintyBudgetId)
                .Select(item => new UncertaintyBudgetView
                {
                    UncertaintyBudgetId = item.Id,
                    DegreesOfFreedom = item.DegreesOfFreedom,
                    Confidence = item.Confidence,
                    CoverageFactor = item.CoverageFactor,
                    SignificantDigits = item.SignificantDigits,
                    CoverageFactorDistribution = item.CoverageFactorDistribution,
                    ParameterId = item.ParameterId
                })
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Uses the same inclusive date window as the parameter lookup, but also matches on site.
        /// It filters on the tool type of the budget's parameter instead of a parameter id, so
        /// budgets for every parameter of uutToolTypeId are included.
        /// </summary>
        public async Task<int[]> GetApplicableUncertaintyIdsAsync(int techniqueId, int uutToolTypeId, int companyId, int siteId, DateTime clientDate)
        {
            return await _uow.UncertaintyBudgetRepository.Source
                .Where(item => item.SiteId == siteId)
                .Where(item => item.TechniqueId == techniqueId)
                .Where(item => item.Parameter.ToolTypeId == uutToolTypeId)
                .Where(item => item.CompanyId == companyId)
                .Where(item => item.ExpirationDate >= clientDate)
                .Where(item => item.ActivationDate <= clientDate)
                .Select(item => item.Id)
                .ToArrayAsync();
        }

        /// <summary>
        /// The specification's expression is applied inside the database query, so it must be
        /// translatable by EF Core. Each result carries only id, name and comments.
        /// </summary>
        public async Task<List<MeasurementUncertaintyBudgetView>> GetApplicableUncertaintiesAsync(Specification<UncertaintyBudget> specification)
        {
            return await _uow.UncertaintyBudgetRepository.Source
                .Where(specification.ToExpression())
                .Select(item => new MeasurementUncertaintyBudgetView
                {
                    Id = item.Id,
                    BudgetName = item.BudgetName,
                    Comments = item.Comments
                })
                .ToListAsync();
        }

        /// <summary>
        /// Returns only components whose UncertaintyRepresentation equals DoNotConsider, sorted by
        /// DisplayOrder. Each component carries its full list of uncertainty values, and that
        /// nested list has no explicit ordering. The task from ToListAsync is handed back without
        /// being awaited here.
        /// </summary>
        public Task<List<UncertaintyComponentView>> GetUncertaintyComponentViewsAsync(int uncertaintyBudgetId)
        {
            return _uow.UncertaintyComponentRepository.Source
                .Where(item => item.UncertaintyBudgetId == uncertaintyBudgetId)
                .Where(item => item.UncertaintyRepresentation == UncertaintyRepresentation.DoNotConsider)
                .OrderBy(item => item.DisplayOrder)
                .Select(component => new UncertaintyComponentView
                {
                    ComponentName = component.ComponentName,
                    SensitivityCoefficient = component.SensitivityCoefficient,
                    UncertaintyRepresentation = component.UncertaintyRepresentation,
                    ProbabilityDistribution = component.ProbabilityDistribution,
                    Divisor = component.Divisor,
                    Confidence = component.Confidence,
                    DegreesOfFreedom = component.DegreesOfFreedom,
                    EvaluationType = component.EvaluationType,
                    InfluenceType = component.InfluenceType,
                    InfluenceQuantitySource = component.InfluenceQuantitySource,
                    InfluenceQuantitySourceName = component.InfluenceQuantitySourceName,
                    IsInfluenceQuantityKnown = component.IsInfluenceQuantityKnown,
                    MeasuredValueType = component.MeasuredValueType,
                    EvaluationFormula = component.EvaluationFormula,
                    ExclusionCondition = component.ExclusionCondition,
                    UncertaintyVaryOnInfluenceQuantity = component.UncertaintyVaryOnInfluenceQuantity,
                    InfluenceUnitsId = component.InfluenceUnitsId,
                    UncertaintyVaryOnMeasuredValue = component.UncertaintyVaryOnMeasuredValue,
                    InfluenceQuantityParameterName = component.InfluenceUnits.UnitOfMeasure,
                    InfluenceQuantityToolTypeName = component.InfluenceQuantity.ToolTypeName,
                    ComponentValues = component.UncertaintyValues.Select(value => new ComponentValue
                    {
                        RangeMax = value.RangeMax,
                        RangeMin = value.RangeMin,
                        Gain = value.Gain,
                        Offset = value.Offset,
                        Value = value.Value,
                        ParameterName = value.ParameterName,
                        ValueRange = value.ValueRange,
                        InfluenceMax = value.InfluenceMax,
                        InfluenceMin = value.InfluenceMin,
                        InfluenceType = value.InfluenceType,
                        InfluenceTypeName = value.InfluenceTypeName,
                        UnitsId = value.UnitsId,
                        InfluenceUnitsId = value.InfluenceUnitsId
                    }).ToList()
                })
                .ToListAsync();
        }

        /// <summary>
        /// Fetches budget views for a set of ids in one query. Ids absent from the table are
        /// skipped, and a repeated id still produces one row, so the result can be shorter than the
        /// array and its order is not tied to the array's.
        /// </summary>
        public Task<List<UncertaintyBudgetView>> GetUncertaintyBudgetViewsAsync(int[] uncertaintyBudgetIds)
        {
            return _uow.UncertaintyBudgetRepository.Source
                .Where(item => uncertaintyBudgetIds.Contains(item.Id))
                .Select(item => new UncertaintyBudgetView
                {
                    UncertaintyBudgetId = item.Id,
                    DegreesOfFreedom = item.DegreesOfFreedom,
                    Confidence = item.Confidence,
                    CoverageFactor = item.CoverageFactor,
                    SignificantDigits = item.SignificantDigits,
                    CoverageFactorDistribution = item.CoverageFactorDistribution,
                    ParameterId = item.ParameterId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Applies the same component filter as GetUncertaintyComponentViewsAsync but without
        /// DisplayOrder sorting, and attaches the parent budget's parameter id and abbreviation.
        /// Value parameter names that are null or empty are dropped inside the query.
        /// </summary>
        public async Task<List<UncertaintyComponentParameterView>> GetUncertaintyComponentParametersAsync(int uncertaintyBudgetId)
        {
            var views = await _uow.UncertaintyComponentRepository.Source
                .Where(component => component.UncertaintyRepresentation == UncertaintyRepresentation.DoNotConsider)
                .Where(component => component.UncertaintyBudgetId == uncertaintyBudgetId)
                .Select(component => new UncertaintyComponentParameterView
                {
                    ComponentName = component.ComponentName,
                    EvaluationFormula = component.EvaluationFormula,
                    ExclusionCondition = component.ExclusionCondition,
                    UncertaintyVaryOnMeasuredValue = component.UncertaintyVaryOnMeasuredValue,
                    UncertaintyVaryOnInfluenceQuantity = component.UncertaintyVaryOnInfluenceQuantity,
                    InfluenceQuantityParameterName = component.InfluenceUnits.UnitOfMeasure,
                    InfluenceQuantityToolTypeName = component.InfluenceQuantity.ToolTypeName,
                    InfluenceQuantitySource = component.InfluenceQuantitySource,
                    InfluenceType = component.InfluenceType,
                    InfluenceQuantitySourceName = component.InfluenceQuantitySourceName,
                    IsInfluenceQuantityKnown = component.IsInfluenceQuantityKnown,
                    ParameterId = component.UncertaintyBudget.ParameterId,
                    ParameterAbbreviation = component.UncertaintyBudget.Parameter.Abbreviation,
                    InfluenceUnitsId = component.InfluenceUnitsId,
                    InfluenceUnitsAbbreviation = component.InfluenceUnits.Abbreviation,
                    UncertaintyValuesParameterName = component.UncertaintyValues
                        .Where(item => item.ParameterName != null && item.ParameterName != string.Empty)
                        .Select(item => item.ParameterName)
                        .ToList()
                })
                .ToListAsync();

            // Distinct runs in memory: SQLite has no APPLY for it inside the projection.
            views.ForEach(view => view.UncertaintyValuesParameterName = view.UncertaintyValuesParameterName.Distinct().ToList());
            // After the in-memory pass, each list keeps the first occurrence of each name in its
            // original order; for example, V, V, A becomes V, A.
            return views;
        }

        /// <summary>
        /// This is the single-result counterpart of GetApplicableUncertaintiesAsync. With no
        /// ordering applied, FirstOrDefaultAsync takes whichever matching budget the database
        /// returns first, or null when none match.
        /// </summary>
        public Task<MeasurementUncertaintyBudgetView> GetMeasurementUncertaintyBudgetViewAsync(Specification<UncertaintyBudget> specification)
        {
            return _uow.UncertaintyBudgetRepository.Source
                .Where(specification.ToExpression())
                .Select(item => new MeasurementUncertaintyBudgetView
                {
                    Id = item.Id,
                    BudgetName = item.BudgetName,
                    Comments = item.Comments
                })
                .FirstOrDefaultAsync();
        }
    }
}
