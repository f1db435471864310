/*
 * Applies batches of measurement point tolerance edits, additions and removals through the shared
 * measurement unit of work. Each method returns early when it has nothing to act on, stages its
 * changes on loaded entities or on the repository, and then awaits a single CompleteAsync(false),
 * so a batch is saved together. Incoming views supply the minimum, maximum, precision and
 * resolution count from which a Tolerance value is built.
 */
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Specifications.Measurements;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.ValueObjects;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements;

public class MeasurementPointToleranceService : IMeasurementPointToleranceService
{
    /// <summary>
    /// Every write path below ends with CompleteAsync on this unit of work; staged changes reach
    /// storage through that call.
    /// </summary>
    private readonly IMeasurementUnitOfWork _uow;

    public MeasurementPointToleranceService(IMeasurementUnitOfWork uow)
    {
        _uow = uow;
    }

    public async Task UpdateMeasurementPointTolerancesAsync(IReadOnlyCollection<MeasurementPointToleranceView> measurementPointToleranceViews)
    {
        // Null or empty input returns before any query or commit, so nothing is loaded or saved.
        if (measurementPointToleranceViews is null || measurementPointToleranceViews.Empty())
        {
            return;
        }

        // Only entities whose ids appear in the views are loaded. The loop walks those entities,
        // not the views, so a view whose id matches no stored tolerance is skipped without error.
        var measurementPointToleranceSpec = new MeasurementPointTolerancesSpecification(measurementPointToleranceViews.Select(item => item.MeasurementPointToleranceId).ToArray());
        var measurementPointTolerances = await _uow.MeasurementPointToleranceRepository.GetMeasurementPointTolerancesAsync(measurementPointToleranceSpec);

        foreach (var measurementPointTolerance in measurementPointTolerances)
        {
            // If two views share an id, FirstOrDefault takes the first one. For example, views
            // with ids 5, 5 and 9 update entity 5 from the first view only.
            var newValue = measurementPointToleranceViews.FirstOrDefault(item => item.MeasurementPointToleranceId == measurementPointTolerance.Id);

            if (!(newValue is null))
            {
                // The edited limits are the ones grading reads; the raw minimum and maximum are
                // passed separately to Update.
                var tolerance = Tolerance.Create(newValue.ToleranceMinimum, newValue.ToleranceMaximum, newValue.Precision, newValue.ResolutionCount);

                // The loaded entity is changed in place and the commit below saves it, so no
                // repository call is needed. This call passes no formula values.
                measurementPointTolerance
                    .Update(newValue.AccuracyClass, newValue.EvaluationOrder, tolerance,
                    newValue.ToleranceMinimumRaw, newValue.ToleranceMaximumRaw);
            }
        }

        // A single commit saves all updates together, and it still runs when no loaded entity
        // matched a view.
        await _uow.CompleteAsync(false);
    }

    public async Task AddMeasurementPointTolerancesAsync(IReadOnlyCollection<MeasurementPointToleranceView> measurementPointToleranceViews)
    {
        if (measurementPointToleranceViews is null || measurementPointToleranceViews.Empty())
        {
            return;
        }

        // Each view becomes a new entity carrying its measurement point id, its tolerance and the
        // raw limits together with their formulas.
        var measurementPointTolerances = new System.Collections.Generic.List<Domain.Models.Measurements.MeasurementPointTolerance>();

        foreach (var measurementPointToleranceView in measurementPointToleranceViews)
        {
            var tolerance = Tolerance.Create(measurementPointToleranceView.ToleranceMinimum, measurementPointToleranceView.ToleranceMaximum, measurementPointToleranceView.Precision, measurementPointToleranceView.ResolutionCount);

            measurementPointTolerances.Add(Domain.Models.Measurements.MeasurementPointTolerance.Create(measurementPointToleranceView.AccuracyClass, measurementPointToleranceView.EvaluationOrder, measurementPointToleranceView.MeasurementPointId, tolerance,
                measurementPointToleranceView.PrecisionFormula,
                measurementPointToleranceView.ToleranceMinimumRaw, measurementPointToleranceView.ToleranceMinimumFormula, measurementPointToleranceView.ToleranceMaximumRaw, measurementPointToleranceView.ToleranceMaximumFormula));
        }

        // Nothing is staged until every view has been converted. If Tolerance.Create throws for
        // any view, the method leaves before anything is added or saved.
        _uow.MeasurementPointToleranceRepository.AddRange(measurementPointTolerances);
        await _uow.CompleteAsync(false);
    }

    public async Task DeleteMeasurementPointTolerancesAsync(int[] measurementPointIds)
    {
        // The ids are passed straight to the repository lookup, so which tolerances match them
        // depends on that lookup.
        var measurementPointTolerances = await _uow.MeasurementPointToleranceRepository.GetMeasurementPointTolerancesAsync(measurementPointIds);

        // When nothing matches, the method returns without committing.
        if (measurementPointTolerances.Empty())
        {
            return;
        }

        _uow.MeasurementPointToleranceRepository.RemoveRange(measurementPointTolerances);
        await _uow.CompleteAsync(false);
    }
}
