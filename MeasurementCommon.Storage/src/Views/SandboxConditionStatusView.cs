/*
 * Pairs a measurement condition id with an Expired flag.
 */
namespace MeasurementCommon.Storage.Views
{
    public sealed class SandboxConditionStatusView
    {
        public int MeasurementConditionId { get; set; }
        public bool Expired { get; set; }
    }
}
