/*
 * MediatR notification holding a batch ID. UpsertMeasurementPointToleranceEventConsumer creates
 * hysteresis points and recalculates conversions for it.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events.Measurements
{
    public class MeasurementBatchStandardAppliedEvent : INotification
    {
        public int MeasurementBatchId { get; }

        public MeasurementBatchStandardAppliedEvent(int measurementBatchId)
        {
            MeasurementBatchId = measurementBatchId;
        }
    }
}
