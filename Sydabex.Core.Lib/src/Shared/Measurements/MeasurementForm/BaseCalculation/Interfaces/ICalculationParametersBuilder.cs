namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interfaces
{
    /// <summary>
    /// Collects source items one by one and builds the calculation parameters from them.
    /// </summary>
    public interface ICalculationParametersBuilder<out TResult, in TItem>
    {
        void Add(TItem item);

        TResult Build();
    }
}
