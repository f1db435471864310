/*
 * Carries one batch result for a point in a set: reading and channel counts, multi-channel logic,
 * the measurement and custom field results, and whether custom fields may decide pass or fail;
 * Channel is nullable, unlike ChannelCount.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models
{
    public class MeasurementBatchResultView
    {
        public int MeasurementBatchId { get; set; }
        public int MeasurementSetId { get; set; }
        public int MeasurementPointId { get; set; }
        public int? Channel { get; set; }
        public int Readings { get; set; }
        public int ChannelCount { get; set; }
        public MultipleChannelLogic MultipleChannelLogic { get; set; }
        public MeasurementResult Result { get; set; }
        public CustomFieldResult CustomFieldResult { get; set; }
        public bool AllowCustomFieldPassFail { get; set; }
    }
}
