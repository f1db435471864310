/*
 * Keeps measurement point tolerances and derived data in step with three MediatR notifications. A
 * point update pre-selects tool ranges, updates or adds tolerances, then recalculates
 * specification conversions. An applied specification deletes and re-adds tolerances for points
 * that carry new ones. An applied batch standard creates hysteresis points and then recalculates
 * conversions by batch. Each handler awaits its service calls one after another.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;

namespace MeasurementCommon.Service.Communications.Handlers.Measurements
{
    public class UpsertMeasurementPointToleranceEventConsumer : INotificationHandler<MeasurementPointsUpdatedEvent>,
        INotificationHandler<SpecificationAppliedEvent>,
        INotificationHandler<MeasurementBatchStandardAppliedEvent>
    {
        private readonly IMeasurementPointToleranceService _measurementPointToleranceService;
        private readonly IMeasurementPointService _measurementPointService;

        public UpsertMeasurementPointToleranceEventConsumer(
            IMeasurementPointToleranceService measurementPointToleranceService,
            IMeasurementPointService measurementPointService)
        {
            _measurementPointToleranceService = measurementPointToleranceService;
            _measurementPointService = measurementPointService;
        }

        /// <summary>
        /// An empty view collection is not guarded here: the pre-select and conversion calls still
        /// run, just with empty ID arrays.
        /// </summary>
        public async Task Handle(MeasurementPointsUpdatedEvent notification, CancellationToken cancellationToken)
        {
            var measurementPointIds = notification.MeasurementPointViews
                .Select(item => item.MeasurementPointId)
                .ToArray();

            // Tool ranges are pre-selected before any tolerance is written, with true as the
            // second argument.
            await _measurementPointService.PreSelectToolRangeAsync(measurementPointIds, true);

            var measurementPointToleranceToUpdateViews =
                notification.MeasurementPointViews.GetMeasurementPointToleranceViewsToUpdate();

            var measurementPointToleranceToAddViews =
                notification.MeasurementPointViews.GetMeasurementPointToleranceViewsToAdd();

            // Each write runs only when its set is non-empty, so an event with nothing to change
            // skips both tolerance calls.
            if (measurementPointToleranceToUpdateViews.Any())
                await _measurementPointToleranceService
                    .UpdateMeasurementPointTolerancesAsync(measurementPointToleranceToUpdateViews);

            if (measurementPointToleranceToAddViews.Any())
                await _measurementPointToleranceService
                    .AddMeasurementPointTolerancesAsync(measurementPointToleranceToAddViews);

            // Runs last, after the tolerance writes have finished, over the same point IDs rebuilt
            // from the views.
            await _measurementPointService.CalculateSpecificationConversionsAsync(notification.MeasurementPointViews
                .Select(item => item.MeasurementPointId)
                .ToArray());
        }

        public async Task Handle(MeasurementBatchStandardAppliedEvent notification, CancellationToken cancellationToken)
        {
            // Awaited before the conversion call, so the two batch operations never overlap.
            await _measurementPointService.CreateHysteresisPointsByBatchAsync(notification.MeasurementBatchId);
            await _measurementPointService.CalculateSpecificationConversionsByBatchAsync(notification.MeasurementBatchId);
        }

        public async Task Handle(SpecificationAppliedEvent notification, CancellationToken cancellationToken)
        {
            // An empty view collection makes this handler a no-op: nothing is deleted or added.
            if (notification.MeasurementPointViews.Any())
            {
                var measurementPointIds = notification.MeasurementPointViews.Select(item => item.MeasurementPointId)
                    .ToArray();

                var measurementPointTolerances =
                    notification.MeasurementPointViews.GetMeasurementPointToleranceViewsToAdd();

                var alreadyExistsPointTolerances = measurementPointTolerances
                    .Select(item => item.MeasurementPointId)
                    .Distinct()
                    .ToArray();

                // Keeps only the points that have tolerances to add. For example, views for points
                // 1, 2 and 3 with add-views for points 1 and 3 give [1, 3], and point 2 is left
                // untouched. A point repeated in the views also repeats here, because only the
                // tolerance side is de-duplicated.
                var pointIdsToRemove = measurementPointIds
                    .Where(item => alreadyExistsPointTolerances.Contains(item))
                    .ToArray();

                // The delete is awaited before the add, so adding starts only after removal
                // finishes.
                await _measurementPointToleranceService.DeleteMeasurementPointTolerancesAsync(pointIdsToRemove);
                await _measurementPointToleranceService
                    .AddMeasurementPointTolerancesAsync(measurementPointTolerances);
            }
        }
    }
}
