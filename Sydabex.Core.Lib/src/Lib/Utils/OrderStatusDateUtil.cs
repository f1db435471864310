using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Utils
{
    public static class OrderStatusDateUtil
    {
        /// <summary>
        /// The date that goes with the shipment status: the delivered date once fully delivered,
        /// the shipped date when fully shipped or back-ordered (the statuses that stamp it), and
        /// none when the order is not shipped or shipping does not apply.
        /// </summary>
        public static DateTime? GetShipmentStatusDate(this ShipmentStatus shipmentStatus, DateTime? shippedOn, DateTime? deliveredOn)
        {
            switch (shipmentStatus)
            {
                case ShipmentStatus.FullyDelivered:
                    return deliveredOn;
                case ShipmentStatus.FullyShipped:
                case ShipmentStatus.BackOrder:
                    return shippedOn;
                default:
                    return null;
            }
        }
    }
}
