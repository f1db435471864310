namespace Sydabex.Core.Lib.Models.OrderItems
{
    /// <summary>
    /// The price lists that apply to one order item: the agreement's, one picked by the user, the
    /// client's and the company's, with the agreement's prices when it sets any.
    /// </summary>
    public class OrderItemPricingView
    {
        public int ServiceOrderItemId { get; set; }
        public int? AgreementServicePricingId { get; set; }
        public int? ClientServicePricingId { get; set; }
        public int? CompanyServicePricingId { get; set; }
        public int? SelectedServicePricingId { get; set; }
        public bool PricingSelected { get; set; }
        public decimal? ContractPrice { get; set; }
        public decimal? ListPrice { get; set; }
        public decimal? SalePrice { get; set; }
        public bool? HourlyPrice { get; set; }

        /// <summary>
        /// The price list in force, by precedence: agreement, picked, client, company.
        /// </summary>
        public int? ServicePricingId => AgreementServicePricingId ?? SelectedServicePricingId ?? ClientServicePricingId ?? CompanyServicePricingId;

        /// <summary>
        /// The sale price, else the list price.
        /// </summary>
        public decimal? Price => SalePrice ?? ListPrice;

        /// <summary>
        /// Only agreement rows carry prices, so a price here is the agreement's.
        /// </summary>
        public bool AgreementPriceExist => Price.HasValue;
    }
}
