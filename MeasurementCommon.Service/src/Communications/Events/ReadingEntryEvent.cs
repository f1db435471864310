/*
 * MediatR notification holding a measurement batch ID, set once by the constructor.
 */
using MediatR;

namespace MeasurementCommon.Service.Communications.Events
{
    public sealed class ReadingEntryEvent : INotification
    {
        public ReadingEntryEvent(int measurementBatchId)
        {
            MeasurementBatchId = measurementBatchId;
        }

        public int MeasurementBatchId { get; }
    }
}
