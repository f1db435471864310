/*
 * Holds a service group charge and maps it onto order item parts. The two ToServiceOrderItemPart
 * overloads build a new taxable part, differing only in whether an order item id is set.
 * ApplyChargeCombination instead merges the charge into an existing part according to
 * ChargeCombination: summing or replacing quantity, replacing only when the group price is lower
 * or higher, or leaving the part alone. Each path that changes a part recomputes its discount from
 * the resulting quantity, FreeUnits and PerUnitCharge.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Entities.Orders;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.ServiceGroupCharge
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public sealed class ServiceGroupChargeFullView
    {
        public int ServiceGroupChargeId { get; set; }

        public int ServiceGroupId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string UnitName { get; set; }

        public decimal EstimatedUnits { get; set; }

        public decimal PerUnitCharge { get; set; }

        public decimal FixedCharge { get; set; }

        public int FreeUnits { get; set; }

        public ChargeCombination ChargeCombination { get; set; }

        /// <summary>
        /// Leaves ServiceOrderItemId unset; quantity comes from EstimatedUnits, price from
        /// PerUnitCharge and delivery charge from FixedCharge, with the discount computed from
        /// those units, FreeUnits and PerUnitCharge.
        /// </summary>
        public ServiceOrderItemPart ToServiceOrderItemPart(int orderId)
        {
            return new ServiceOrderItemPart
            {
                ServiceOrderId = orderId,
                Name = Name,
                Description = Description,
                Quantity = EstimatedUnits,
                UnitName = UnitName,
                Price = PerUnitCharge,
                DeliveryCharge = FixedCharge,
                FreeQuantity = FreeUnits,
                Discount = PriceUtil.PartCalculation.CalculateDiscount(
                    EstimatedUnits,
                    FreeUnits,
                    PerUnitCharge),
                IsTaxable = true
            };
        }

        /// <summary>
        /// Same mapping as the overload above plus ServiceOrderItemId, so a change to one mapping
        /// must be repeated in the other.
        /// </summary>
        public ServiceOrderItemPart ToServiceOrderItemPart(int orderId, int orderItemId)
        {
            return new ServiceOrderItemPart
            {
                ServiceOrderId = orderId,
                ServiceOrderItemId = orderItemId,
                Name = Name,
                Description = Description,
                Quantity = EstimatedUnits,
                UnitName = UnitName,
                Price = PerUnitCharge,
                DeliveryCharge = FixedCharge,
                FreeQuantity = FreeUnits,
                Discount = PriceUtil.PartCalculation.CalculateDiscount(
                    EstimatedUnits,
                    FreeUnits,
                    PerUnitCharge),
                IsTaxable = true
            };
        }

        /// <summary>
        /// Both comparisons are strict, so an equal price counts as neither higher nor lower.
        /// </summary>
        private bool PriceHigherThanCurrent(decimal currentPrice) => PerUnitCharge > currentPrice;

        private bool PriceLessThatCurrent(decimal currentPrice) => PerUnitCharge < currentPrice;

        /// <summary>
        /// Treats a missing quantity as zero before adding; e.g. 3 existing plus 2 estimated gives
        /// 5.
        /// </summary>
        private void CombineQuantity(ServiceOrderItemPart servicePart)
        {
            servicePart.Quantity = servicePart.Quantity.GetValueOrDefault(decimal.Zero) +
                                   EstimatedUnits;
        }

        private void UpdateQuantity(ServiceOrderItemPart servicePart)
        {
            servicePart.Quantity = EstimatedUnits;
        }

        /// <summary>
        /// Overwrites the pricing fields but not Name or quantity, and bases the discount on the
        /// part's current quantity, so the quantity step must run first.
        /// </summary>
        private void UpdateServiceOrderItemPart(ServiceOrderItemPart servicePart)
        {
            servicePart.Description = Description;
            servicePart.UnitName = UnitName;
            servicePart.Price = PerUnitCharge;
            servicePart.DeliveryCharge = FixedCharge;
            servicePart.FreeQuantity = FreeUnits;
            servicePart.Discount = PriceUtil.PartCalculation.CalculateDiscount(
                servicePart.Quantity.GetValueOrDefault(decimal.Zero),
                FreeUnits,
                PerUnitCharge);
        }

        public ServiceOrderItemPart ApplyChargeCombination(ServiceOrderItemPart entity)
        {
            // Mutates the given part in place and returns that same instance; a value outside the
            // listed cases throws ArgumentOutOfRangeException.
            switch (ChargeCombination)
            {
                case ChargeCombination.CombineSum:
                    CombineQuantity(entity);
                    UpdateServiceOrderItemPart(entity);
                    break;

                case ChargeCombination.CombineUpdateToGroup:
                    UpdateQuantity(entity);
                    UpdateServiceOrderItemPart(entity);
                    break;

                // Replaces only when the group charge is strictly below the part's price; e.g. 8
                // against 10 replaces, while 10 against 10 keeps the part.
                case ChargeCombination.CombineReplaceWithGroupToLower:

                    if (!PriceLessThatCurrent(entity.Price))
                    {
                        break;
                    }

                    UpdateQuantity(entity);
                    UpdateServiceOrderItemPart(entity);
                    break;
                // Mirror of the case above: 12 against 10 replaces, 10 or less keeps the part.
                case ChargeCombination.CombineReplaceWithGroupToHigher:

                    if (!PriceHigherThanCurrent(entity.Price))
                    {
                        break;
                    }

                    UpdateQuantity(entity);
                    UpdateServiceOrderItemPart(entity);
                    break;

                // Both leave the part unchanged.
                case ChargeCombination.CombineSeparate:
                case ChargeCombination.CombineKeepOrder:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return entity;
        }
    }
}
