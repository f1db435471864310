/*
 * Describes one measurement batch by id, type and result, with a selection flag and automation id
 * strings for the batch and its result icon; implements IQueryView.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Measurements
{
    public sealed class MeasurementBatchView : IQueryView
    {
        public int MeasurementBatchId { get; set; }

        public MeasurementBatchType BatchType { get; set; }

        public bool IsSelected { get; set; }

        public string AutomationId { get; set; }

        public MeasurementBatchResult BatchResult { get; set; }

        public string ResultIconAutomationId { get; set; }
    }
}
