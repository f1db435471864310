/*
 * Responds to a MeasurementSetChangesAppliedEvent by asking the command service to recalculate
 * measurements and related data for the whole service order item named in the event.
 */
using MediatR;
using MeasurementCommon.Service.Communications.Events.Measurements;
using MeasurementCommon.Service.Services.Measurements.Interfaces;

namespace MeasurementCommon.Service.Communications.Handlers.Measurements;

internal sealed class MeasurementSetEventConsumer : INotificationHandler<MeasurementSetChangesAppliedEvent>
{
    #region[Private Constants]
    private readonly IMeasurementCommandService _measurementCommandService;
    #endregion

    #region[Constructor]
    public MeasurementSetEventConsumer(IMeasurementCommandService measurementCommandService)
    {
        _measurementCommandService = measurementCommandService;
    }
    #endregion

    #region[Public Methods]
    public async Task Handle(MeasurementSetChangesAppliedEvent eventMessage, CancellationToken cancellationToken)
    {
        // The recalculation is scoped by ServiceOrderItemId, not by the single set whose changes
        // were applied.
        await _measurementCommandService.RecalculateMeasurementsAndRelatedByOrderItemAsync(eventMessage.ServiceOrderItemId);
    }
    #endregion
}
