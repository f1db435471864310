/*
 * Pairs a measurement point with its set, parameter and tool type identities, all held as plain
 * integers.
 */
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    public sealed class MeasurementWithoutToolView 
    {
        public MeasurementPoint MeasurementPoint { get; set; }
        public int MeasurementSetId { get; set; }
        public int ParameterId { get; set; }
        public int ToolTypeId { get; set; }
    }
}
