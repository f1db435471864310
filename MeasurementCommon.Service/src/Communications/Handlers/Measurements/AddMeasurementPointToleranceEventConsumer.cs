/*
 * Reacts to a MediatR MeasurementPointsCreatedEvent. It gathers the tolerance views of every
 * created point into one flat list and passes that list to the tolerance service in a single call.
 */
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using MediatR;

namespace MeasurementCommon.Service.Communications.Handlers.Measurements;

public class AddMeasurementPointToleranceEventConsumer : INotificationHandler<MeasurementPointsCreatedEvent>
{
    #region[Private Constants]
    private readonly IMeasurementPointToleranceService _measurementPointToleranceService;
    #endregion

    #region[Constructor]
    public AddMeasurementPointToleranceEventConsumer(IMeasurementPointToleranceService measurementPointToleranceService)
    {
        _measurementPointToleranceService = measurementPointToleranceService;
    }
    #endregion

    #region[Public Methods]
    public async Task Handle(MeasurementPointsCreatedEvent notification, CancellationToken cancellationToken)
    {
        // SelectMany flattens each point's tolerance collection, so points with empty collections
        // add nothing. ToList materializes the result, so the service receives a concrete list
        // instead of a deferred query.
        var measurementPointToleranceViews = notification.MeasurementPointViews
            .SelectMany(item => item.MeasurementPointToleranceViews).ToList();

        await _measurementPointToleranceService.AddMeasurementPointTolerancesAsync(measurementPointToleranceViews);
    }
    #endregion
}
