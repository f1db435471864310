/*
 * The relationship between a vendor company and a client company. It holds the client's account
 * number as both a number and text, the status on each side, an optional legacy id and custom
 * client name, and a currency. It also keeps separate shipping and billing addresses for the
 * vendor and the client. Each company and address is held as an id plus a navigation property, and
 * the address ids are nullable, so any of the four addresses may be absent.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Enums;
using System;

namespace ServiceOrderCommon.Domain.Models.Clients
{
  public class ClientVendor : BaseServiceOrderCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, IRowVersion, ILogMetadata
  {
    public int VendorCompanyId { get; set; }

    public virtual Companies.Company VendorCompany { get; set; }

    public int ClientCompanyId { get; set; }

    public virtual Companies.Company ClientCompany { get; set; }

    public int ClientAccountNumber { get; set; }

    public string ClientAccountNumberText { get; set; }

    public ClientStatus ClientStatus { get; set; }

    public VendorStatus VendorStatus { get; set; }

    public string ClientLegacyId { get; set; }

    public string CustomClientName { get; set; }

    public int CurrencyId { get; set; }

    public int? AccountRepresentativeSiteId { get; set; }

    public int? VendorShippingAddressId { get; set; }

    public virtual Companies.Address VendorShippingAddress { get; set; }

    public int? VendorBillingAddressId { get; set; }

    public virtual Companies.Address VendorBillingAddress { get; set; }

    public int? ClientShippingAddressId { get; set; }

    public virtual Companies.Address ClientShippingAddress { get; set; }

    public int? ClientBillingAddressId { get; set; }

    public virtual Companies.Address ClientBillingAddress { get; set; }

    public byte[] DataVersion { get; set; }

    public DateTime CreatedOnUtc { get; set; }

    public DateTime UpdatedOnUtc { get; set; }

    /// <summary>
    /// Metadata joins account text, client company id and vendor company id, so account "A-100",
    /// client 5 and vendor 9 give "A-100|5|9".
    /// </summary>
    public string GetMetadata() => string.Format("{0}|{1}|{2}", this.ClientAccountNumberText, this.ClientCompanyId, this.VendorCompanyId);
  }
}
