/*
 * Builds a popup copy of an order item part from a ServiceOrderItemPartView plus the ids of the
 * item and order that own it. The constructor accepts a null view and fills defaults instead of
 * throwing. TotalDiscount adds the manual discount to one of the two contract discounts, chosen by
 * IsTaxable.
 */
using System;
using Sydabex.Core.Lib.PriceUtils;

namespace Sydabex.Data.Views.Orders.ItemParts
{
    public class ServiceOrderItemPartPopupView
    {
        public int ServiceOrderItemId { get; set; }

        public int? ServiceOrderItemPartId { get; set; }

        public decimal Price { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Discount { get; set; }

        public decimal? DeliveryCharge { get; set; }

        public bool IsTaxable { get; set; }

        public decimal Subtotal { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        public bool IsHourlyPricing { get; set; }

        public int ServiceOrderId { get; set; }

        public string UpdatedBy { get; set; }

        public int? UpdatedById { get; set; }

        public string CreatedBy { get; set; }

        public int? CreatedById { get; set; }

        public DateTime? ChargeDate { get; set; }

        public decimal? ContractPartsDiscount { get; set; }

        public decimal? ContractRepairsDiscount { get; set; }

        /// <summary>
        /// Never null in practice: a null Discount counts as 0. Example: Discount 5,
        /// ContractPartsDiscount 10, ContractRepairsDiscount 3 gives 15 when taxable and 8 when
        /// not.
        /// </summary>
        public decimal? TotalDiscount => Discount.GetValueOrDefault() + (IsTaxable ? ContractPartsDiscount.GetValueOrDefault() : ContractRepairsDiscount.GetValueOrDefault());

        public int? CurrencyId { get; set; }

        /// <summary>
        /// Each read goes through view?., so a null view gives Price 0, Quantity 1, IsTaxable true,
        /// IsHourlyPricing false, and zero delivery charge, discount and minutes, with ids, text
        /// and dates left null. With a non-null view, a null Quantity still becomes 1, and a null
        /// DeliveryCharge, Discount or TimeSpentInMinutes becomes 0.
        /// </summary>
        public ServiceOrderItemPartPopupView(ServiceOrderItemPartView view, int serviceOrderItemId, int serviceOrderId)
        {
            ServiceOrderId = serviceOrderId;
            ServiceOrderItemId = serviceOrderItemId;
            ServiceOrderItemPartId = view?.ServiceOrderItemPartId;
            DeliveryCharge = (view?.DeliveryCharge).GetValueOrDefault();
            Description = view?.Description;
            Discount = (view?.Discount).GetValueOrDefault();
            IsHourlyPricing = view?.IsHourlyPricing ?? false;
            IsTaxable = view?.IsTaxable ?? true;
            Name = view?.Name;
            Price = view?.Price ?? 0;
            Quantity = view?.Quantity ?? 1;
            TimeSpentInMinutes = (view?.TimeSpentInMinutes).GetValueOrDefault();
            ChargeDate = view?.ChargeDate;
            UpdatedBy = view?.UpdatedBy;
            UpdatedById = view?.UpdatedById;
            CreatedBy = view?.CreatedBy;
            CreatedById = view?.CreatedById;
            ContractPartsDiscount = view?.ContractPartsDiscount;
            ContractRepairsDiscount = view?.ContractRepairsDiscount;
            CurrencyId = view?.CurrencyId;
        }
    }
}
