using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching MeasurementPointTolerance entities by/with following criteria:
    ///     - ids in MeasurementPointTolerances collection
    /// </summary>
    public class MeasurementPointTolerancesSpecification : EntitiesSpecification<MeasurementPointTolerance, int>
    {
        /// <summary>
        /// Matches tolerances whose ids are in the given array; an empty array selects nothing.
        /// </summary>
        public MeasurementPointTolerancesSpecification(int[] ids) : base(ids)
        {
        }
    }
}
