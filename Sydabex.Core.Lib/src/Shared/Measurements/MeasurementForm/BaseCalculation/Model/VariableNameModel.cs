namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model
{
    /// <summary>
    /// Keyless query type registered with the database context; no member of it is read.
    /// </summary>
    public class VariableNameModel
    {
    }
}
