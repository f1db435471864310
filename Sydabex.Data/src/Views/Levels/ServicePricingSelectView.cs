/*
 * Holds a service pricing's id, name, activation date and expiration date. Both dates are
 * non-nullable, so an unset one reads as DateTime.MinValue.
 */
namespace Sydabex.Data.Views.Levels
{
    using System;

    public sealed class ServicePricingSelectView
    {
        public int ServicePricingId { get; set; }

        public DateTime ActivationDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string PricingName { get; set; }
    }
}
