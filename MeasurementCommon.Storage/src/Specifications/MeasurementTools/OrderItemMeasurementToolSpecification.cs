/*
 * Matches measurement tools attached to one service order item through ServiceOrderItemId.
 */
using System;
using System.Linq.Expressions;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Specifications;

namespace MeasurementCommon.Storage.Specifications.MeasurementTools
{
 
    public class OrderItemMeasurementToolSpecification : Specification<MeasurementTool>
    {
        private readonly int _serviceOrderItemId;

        public OrderItemMeasurementToolSpecification(int serviceOrderItemId)
        {
            _serviceOrderItemId = serviceOrderItemId;
        }

        public override Expression<Func<MeasurementTool, bool>> ToExpression()
        {
            // Only the order item id is checked, so auxiliary and non-auxiliary tools of that item
            // both match, as do tools with or without a main tool.
            return measurementTool => measurementTool.ServiceOrderItemId == _serviceOrderItemId;
        }
    }
}
