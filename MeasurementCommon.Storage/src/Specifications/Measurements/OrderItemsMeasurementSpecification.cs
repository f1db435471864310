/*
 * Filters measurements to several service order items by checking each measurement's own item
 * identity against an array fixed at construction, without going through point, set or batch.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    /// <summary>
    /// Specification class for matching Measurement entities that belongs to current Order Item services.
    /// </summary>
    public class OrderItemsMeasurementSpecification : Specification<Measurement>
    {
        private readonly int[] _serviceOrderItemIds;
        
        public OrderItemsMeasurementSpecification(int[] serviceOrderItemIds)
        {
            _serviceOrderItemIds = serviceOrderItemIds;
        }

        public override Expression<Func<Measurement, bool>> ToExpression()
        {
            // With item ids {10, 11}, a measurement on item 11 matches. An empty array matches
            // none.
            return measurement => _serviceOrderItemIds.Contains(measurement.ServiceOrderItemId);
        }
    }
}
