/*
 * Selects one measurement point by id. The id goes to the EntitiesSpecification base, which
 * supplies the filter, since this class defines no expression of its own.
 */
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class MeasurementPointSpecification : EntitiesSpecification<MeasurementPoint, int>
    {
        public MeasurementPointSpecification(int measurementPointId)
            : base(measurementPointId)
        {
        }
    }
}
