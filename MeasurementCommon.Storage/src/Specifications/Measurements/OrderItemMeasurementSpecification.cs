using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities that belongs to current Order Item service.
    /// </summary>
    public class OrderItemMeasurementSpecification : Specification<Measurement>
    {
        /// <summary>
        /// Service order item id the measurements must belong to.
        /// </summary>
        private readonly int _serviceOrderItemId;
        
        public OrderItemMeasurementSpecification(int serviceOrderItemId)
        {
            _serviceOrderItemId = serviceOrderItemId;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // Compares against the order item id stored directly on the measurement, without going
            // through point or batch.
            return measurement => measurement.ServiceOrderItemId == _serviceOrderItemId;
        }
    }
}
