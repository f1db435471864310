using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities by/with following criteria:
    ///     - ids in MeasurementIds collection
    /// </summary>
    public class MeasurementsSpecification : EntitiesSpecification<Measurement, int> 
    {
        /// <summary>
        /// Matches measurements whose ids are in the given array; an empty array selects nothing.
        /// </summary>
        public MeasurementsSpecification(int[] measurementIds) : base(measurementIds)
        {
        }
    }
}
