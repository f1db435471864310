/*
 * Describes one part charge on an order. It holds pricing inputs such as price, delivery charge,
 * minutes, free quantity, quantity and discount, plus audit ids and names, charge date, contract
 * discounts and currency.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Orders.OrderParts
{
    public sealed class ServiceOrderPartView : IQueryView
    {
        public int ServiceOrderId { get; set; }

        public int ServiceOrderItemPartId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public decimal Price { get; set; }

        public decimal? DeliveryCharge { get; set; }

        public decimal? TimeSpentInMinutes { get; set; }

        /// <summary>
        /// Unlike the decimal Quantity, FreeQuantity is a nullable whole number.
        /// </summary>
        public int? FreeQuantity { get; set; }

        public bool IsTaxable { get; set; }

        public bool IsHourlyPricing { get; set; }

        public string UnitName { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Discount { get; set; }

        public int? CreatedById { get; set; }

        public string CreatedBy { get; set; }

        public int? UpdatedById { get; set; }

        public string UpdatedBy { get; set; }

        public DateTime? ChargeDate { get; set; }

        /// <summary>
        /// Raw contract discounts only; unlike ServiceOrderItemPartView, no combined TotalDiscount
        /// is derived here.
        /// </summary>
        public decimal? ContractPartsDiscount { get; set; }

        public decimal? ContractRepairsDiscount { get; set; }

        public int? CurrencyId { get; set; }
    }
}
