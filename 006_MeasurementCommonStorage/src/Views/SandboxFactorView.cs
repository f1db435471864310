namespace MeasurementCommon.Storage.Views
{
    /// <summary>
    /// Sandbox factor; it adds nothing to the base, so GetActualFactor can compare it directly with
    /// stored factors.
    /// </summary>
    public sealed class SandboxFactorView : FactorViewBase
    {
    }
}
