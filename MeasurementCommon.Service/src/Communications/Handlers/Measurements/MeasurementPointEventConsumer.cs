/*
 * Forwards a MeasurementPointMeasurementToolUpdatedEvent to the measurement command service, which
 * preselects tool ranges for the listed measurement points according to the event's tool type. The
 * class holds only the injected command service and does no work of its own.
 */
using MediatR;
using MeasurementCommon.Service.Communications.Events.MeasurementTools;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Services.Measurements.Interfaces;

namespace MeasurementCommon.Service.Communications.Handlers.Measurements;

internal sealed class MeasurementPointEventConsumer : INotificationHandler<MeasurementPointMeasurementToolUpdatedEvent>
{
    #region[Private Constants]
    private readonly IMeasurementCommandService _measurementCommandService;
    #endregion

    #region[Constructor]
    public MeasurementPointEventConsumer(IMeasurementCommandService measurementCommandService)
    {
        _measurementCommandService = measurementCommandService;
    }
    #endregion

    #region[Public Methods]
    public async Task Handle(MeasurementPointMeasurementToolUpdatedEvent eventMessage, CancellationToken cancellationToken)
    {
        // The tool type and point ids are passed through unchanged, with no filtering or
        // empty-list check done here.
        await _measurementCommandService.PreSelectToolRangeToMeasurementPointsAsync(
            eventMessage.MeasurementToolType,
            eventMessage.MeasurementPointIds);
    }
    #endregion
}
