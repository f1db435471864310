namespace MeasurementCommon.Storage.Views
{
    /// <summary>
    /// Sandbox factor with the channel of the measurement it was read for; GetActualFactor can
    /// compare it directly with stored factors.
    /// </summary>
    public sealed class SandboxFactorView : FactorViewBase
    {
        public int? MeasurementBatchItemNumber { get; set; }
        public bool IsCalculated { get; set; }
    }
}
