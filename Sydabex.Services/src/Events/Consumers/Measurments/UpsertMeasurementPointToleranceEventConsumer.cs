/*
 * Keeps measurement point tolerances in step with changes to the points. On a points update, it
 * splits the tolerance views into a group to update and a group to add, writes each group only
 * when it is non-empty, and then recalculates specification conversions for every point in the
 * event. When a specification is applied, it deletes the points' tolerances by point id and then
 * adds the views that the ToAdd extension selects.
 */
using System.Linq;
using Sydabex.Core.Events;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Services.Events.Measurments;
using System.Threading.Tasks;
using Sydabex.Services.Extensions;

namespace Sydabex.Services.Events.Consumers.Measurments
{
    public class UpsertMeasurementPointToleranceEventConsumer :
        IAsyncConsumer<MeasurementPointsUpdatedEvent>,
        IAsyncConsumer<SpecificationAppliedEvent>
    {
        private readonly IMeasurementPointToleranceService _measurementPointToleranceService;
        private readonly IMeasurementPointService _measurementPointService;

        public UpsertMeasurementPointToleranceEventConsumer(IMeasurementPointToleranceService measurementPointToleranceService,
            IMeasurementPointService measurementPointService)
        {
            _measurementPointToleranceService = measurementPointToleranceService;
            _measurementPointService = measurementPointService;
        }

        public async Task HandleEventAsync(MeasurementPointsUpdatedEvent eventMessage)
        {
            // Extensions from Sydabex.Services.Extensions decide which views count as updates and
            // which count as additions.
            var measurementPointToleranceViewsToUpdate = eventMessage.MeasurementPointViews.GetMeasurementPointToleranceViewsToUpdate();
            var measurementPointToleranceToAddViews = eventMessage.MeasurementPointViews.GetMeasurementPointToleranceViewsToAdd();

            // Each write is guarded, so an empty group makes no service call; updates are written
            // before additions.
            if (measurementPointToleranceViewsToUpdate.Any())
            {
                await _measurementPointToleranceService.UpdateMeasurementPointTolerancesAsync(measurementPointToleranceViewsToUpdate);
            }
            if (measurementPointToleranceToAddViews.Any())
            {
                await _measurementPointToleranceService.AddMeasurementPointTolerancesAsync(measurementPointToleranceToAddViews);
            }

            // Runs even when both groups were empty and covers every point in the event; points 4
            // and 9 give the array {4, 9}.
            await _measurementPointService.CalculateSpecificationConversionsAsync(eventMessage.MeasurementPointViews.Select(item => item.MeasurementPointId).ToArray());
        }

        public async Task HandleEventAsync(SpecificationAppliedEvent eventMessage)
        {
            // With no points there is nothing to delete or add, so the event is ignored.
            if (eventMessage.MeasurementPointViews.Any())
            {
                var measurementPointIds = eventMessage.MeasurementPointViews.Select(item => item.MeasurementPointId).ToArray();
                // Deletes by point id before adding, so the new views are added to points already
                // cleared by the step before.
                await _measurementPointToleranceService.DeleteMeasurementPointTolerancesAsync(measurementPointIds);
                await _measurementPointToleranceService.AddMeasurementPointTolerancesAsync(eventMessage.MeasurementPointViews.GetMeasurementPointToleranceViewsToAdd());
            }
        }
    }
}
