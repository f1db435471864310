/*
 * Selects measurement points that belong to one service order item by following each point's set
 * to its batch and comparing the batch's item identity.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.Measurements
{
    public class OrderItemMeasurementPointSpecification : Specification<MeasurementPoint>
    {
        private readonly int _serviceOrderItemId;
        
        public OrderItemMeasurementPointSpecification(int serviceOrderItemId)
        {
            _serviceOrderItemId = serviceOrderItemId;
        }

        public override Expression<Func<MeasurementPoint, bool>> ToExpression()
        {
            // The path runs from point to set, to batch, to item identity, with no null tests
            // between the steps.
            return measurementPoint => measurementPoint.MeasurementSet.MeasurementBatch.ServiceOrderItemId ==
                                       _serviceOrderItemId;
        }
    }
}
