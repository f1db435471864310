/*
 * Passes a single measurement identity to the EntitiesSpecification base, whereas
 * MeasurementsSpecification passes an array.
 */
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class MeasurementSpecification : EntitiesSpecification<Measurement, int> 
    {
        public MeasurementSpecification(int measurementId) : base(measurementId)
        {
        }
    }
}
