/*
 * Records one factor of type EnvironmentFactors, with its value and unit, for a measurement
 * condition on a service order item; Value is nullable, so a factor may have no value.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Reporting.Storage.Views
{
    public class MeasurementConditionFactorView : Sydabex.Database.Interfaces.IQueryView
    {
        public int MeasurementConditionId { get; set; }
        public int ServiceOrderItemId { get; set; }
        public EnvironmentFactors FactorId { get; set; }
        public decimal? Value { get; set; }
        public string UnitOfMeasure { get; set; }
        public MeasurementBatchType BatchType { get; set; }
    }
}
