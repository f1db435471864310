/*
 * Adds an optional tool id and an environment id to FactorViewBase.
 */
namespace MeasurementCommon.Storage.Views
{
    public sealed class FactorView : FactorViewBase
    {
        public int? ToolId { get; set; }
        public int EnvironmentId { get; set; }
    }
}
