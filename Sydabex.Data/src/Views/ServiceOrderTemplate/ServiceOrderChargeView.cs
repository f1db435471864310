/*
 * A charge defined in a service order template, with its unit, estimated units, quantity and
 * combination rule, plus a factory that turns it into an order part.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Orders;

namespace Sydabex.Data.Views.ServiceOrderTemplate
{
    public sealed class ServiceOrderChargeView
    {
        public int ServiceGroupChargeId { get; set; }
        public string ChargeTitle { get; set; }
        public string Description { get; set; }
        public string UnitName { get; set; }
        public decimal EstimatedUnits { get; set; }
        public decimal Quantity { get; set; }
        public ChargeCombination ChargeCombination { get; set; }

        /// <summary>
        /// Copies the title as Name, plus the description, unit and quantity, and always sets
        /// IsTaxable to true; the charge id, EstimatedUnits and ChargeCombination are not carried
        /// over.
        /// </summary>
        public ServiceOrderItemPart CreateServiceOrderCharge(int serviceOrderId) =>
            new ServiceOrderItemPart
            {
                ServiceOrderId = serviceOrderId,
                Name = ChargeTitle,
                Description = Description,
                IsTaxable = true,
                UnitName = UnitName,
                Quantity = Quantity
            };
    }
}
