/*
 * Commercial terms between a provider site and a client. They cover dates, purchase order amount
 * and balance, payment method and option, taxation mode and flat rate, discounts per charge type,
 * interest, grace period and stored payment details. Any new instance starts with taxation by
 * repairs. CreateDefault builds the starting terms for a given client and provider site.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Enums;
using System;

namespace ServiceOrderCommon.Domain.Models.Clients
{
  public class ServiceContract : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
  {
    public DateTime? BeginDate { get; set; }

    public DateTime? EndDate { get; set; }

    public string Title { get; set; }

    public string PONumber { get; set; }

    public bool AutoRenew { get; set; }

    public bool IsTaxExempt { get; set; }

    /// <summary>
    /// POBalance and POAmount are both nullable, and nothing here keeps the balance within the
    /// amount.
    /// </summary>
    public decimal? POBalance { get; set; }

    public decimal? POAmount { get; set; }

    public string CreditCardName { get; set; }

    public string CreditCardNumber { get; set; }

    public DateTime? CreditCardExpiration { get; set; }

    public string CreditCardCVV { get; set; }

    public int ProviderSiteId { get; set; }

    public int ClientId { get; set; }

    public virtual ClientVendor ClientVendor { get; set; }

    public ContractStatus Status { get; set; }

    public decimal? InterestRate { get; set; }

    public int GracePeriod { get; set; }

    public string CarrierAccount { get; set; }

    /// <summary>
    /// Because of this initializer, an instance made with plain new, not only one from
    /// CreateDefault, starts with ByRepairs taxation.
    /// </summary>
    public ServiceTaxationType ServiceTaxation { get; set; } = ServiceTaxationType.ByRepairs;

    public decimal? FlatTaxRate { get; set; }

    public string PaymentTransactionId { get; set; }

    public PaymentMethod? PaymentMethod { get; set; }

    public ServiceOrderPaymentOption PaymentOption { get; set; }

    public bool IsLocalPickup { get; set; }

    public string ElectronicCheck { get; set; }

    public decimal? ServiceDiscount { get; set; }

    public decimal? PartsDiscount { get; set; }

    public decimal? RepairsDiscount { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public DateTime UpdatedOnUtc { get; set; }

    public byte[] DataVersion { get; set; }

    /// <summary>
    /// Metadata pairs the PO number with the client id, so PO "P-1" for client 4 gives "P-1|4" and
    /// a null PO gives "|4".
    /// </summary>
    public string GetMetadata() => string.Format("{0}|{1}", this.PONumber, this.ClientId);

    /// <summary>
    /// Builds an active contract titled "New Terms" with a zero interest rate, no flat tax rate and a
    /// grace period of -1; other fields keep their type defaults.
    /// </summary>
    public static ServiceContract CreateDefault(int clientId, int providerSiteId)
    {
      // ServiceTaxation and FlatTaxRate here repeat the values the property defaults already give
      // a new instance.
      return new ServiceContract()
      {
        ClientId = clientId,
        ProviderSiteId = providerSiteId,
        Status = ContractStatus.Active,
        Title = "New Terms",
        InterestRate = 0,
        ServiceTaxation = ServiceTaxationType.ByRepairs,
        FlatTaxRate = new decimal?(),
        GracePeriod = -1
      };
    }
  }
}
