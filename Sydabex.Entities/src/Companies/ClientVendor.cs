using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Price;

namespace Sydabex.Entities.Companies
{
    /// <summary>
    /// Represents a Client or Vendor entity that holds the relation between a vendor and a client
    /// Every client or vendor is also a Company entity. Client and Vendors are the same types of companies since they also have the capability of holding clients and vendors relations
    /// This means, the Sydabex users of these companies can be client and vendors at the same time
    /// </summary>
    public class ClientVendor : BaseEntity, IDataVersion
    {
        /// <summary>
        /// The vendor id as company in when playing the role of vendor
        /// </summary>
        public int VendorCompanyId { get; set; }

        /// <summary>
        /// The vendor id as company in when playing the role of client
        /// </summary>
        public int ClientCompanyId { get; set; }

        /// <summary>
        /// Represents the client class the client company of this client vendor belongs to (if exists)
        /// </summary>
        public int? ClientClassId { get; set; }

        /// <summary>
        /// Represents the client shipping address
        /// </summary>
        public int? VendorShippingAddressId { get; set; }

        /// <summary>
        /// Represents the client billing address
        /// </summary>
        public int? VendorBillingAddressId { get; set; }

        /// <summary>
        /// Represents the client shipping address
        /// </summary>
        public int? ClientShippingAddressId { get; set; }

        /// <summary>
        /// Represents the client billing address
        /// </summary>
        public int? ClientBillingAddressId { get; set; }

        /// <summary>Represents the account number id of the client
        /// Deprecated: This value should be replaced with the ClientAccountNumberText property in release 2.0
        /// </summary>
        public int ClientAccountNumber { get; set; }

        /// <summary>
        /// Represents the account number id of the client
        /// </summary>
        public string ClientAccountNumberText { get; set; }

        /// <summary>
        /// Represents the account representative user of the client
        /// </summary>
        public int? AccountRepresentativeSiteId { get; set; }

        /// <summary>
        /// Represents the client/vendor relation status (i.e. Uninvited, pending, accepted, etc.)
        /// </summary>
        public ClientStatus ClientStatus { get; set; }

        /// <summary>
        /// Represents the last invitation the vendor issued to be related to the client
        /// </summary>
        public DateTime? VendorLastInvitationDateUtc { get; set; }

        /// <summary>
        /// Represents the custom vendor name
        /// </summary>
        public string CustomVendorName { get; set; }

        /// <summary>
        /// Represents the custom client name
        /// </summary>
        public string CustomClientName { get; set; }

        /// <summary>
        /// Represents the invoicing information from the sage connector
        /// </summary>
        public string ClientInvoicing { get; set; }

        /// <summary>
        /// Represents the client standing information from the sage connector
        /// </summary>
        public string ClientStanding { get; set; }

        /// <summary>
        /// Represents the client category information from the sage connector
        /// </summary>
        public string ClientCategory { get; set; }

        /// <summary>
        /// Represents the assets sticker note
        /// </summary>
        public string AssetsStickerNote { get; set; }

        /// <summary>
        /// Represents the assets sticker color
        /// </summary>
        public string AssetsStickerColor { get; set; }

        /// <summary>
        /// Represents the orders sticker note
        /// </summary>
        public string OrdersStickerNote { get; set; }

        /// <summary>
        /// Represents the orders sticker color
        /// </summary>
        public string OrdersStickerColor { get; set; }

        /// <summary>
        /// Represents the account sticker note
        /// </summary>
        public string AccountStickerNote { get; set; }

        /// <summary>
        /// Represents the account sticker color
        /// </summary>
        public string AccountStickerColor { get; set; }

        /// <summary>
        /// The foreign key to the client/vendor relation currency
        /// </summary>
        public int CurrencyId { get; set; }

        /// <summary>
        /// Represents the version of the row
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// The client/vendor relation navigation property
        /// </summary>
        public virtual Currency Currency { get; set; }

        /// <summary>
        /// The vendor company navigation property
        /// </summary>
        public virtual Company VendorCompany { get; set; }

        /// <summary>
        /// The client company navigation property
        /// </summary>
        public virtual Company ClientCompany { get; set; }

        /// <summary>
        /// Four optional addresses, two per side of the relation. Each pairs with its nullable id
        /// above, so any of them may be null.
        /// </summary>
        public virtual Address VendorShippingAddress { get; set; }

        public virtual Address VendorBillingAddress { get; set; }

        /// <summary>
        /// Client addresses live on the relation, not on the company, so one client company can
        /// have different addresses under each vendor.
        /// </summary>
        public virtual Address ClientShippingAddress { get; set; }

        public virtual Address ClientBillingAddress { get; set; }

        /// <summary>
        /// The client class navigation property the client belongs to
        /// </summary>
        public virtual ClientClass ClientClass { get; set; }

        /// <summary>
        /// The related client areas for the client/vendor relation
        /// </summary>
        public virtual ICollection<ClientArea> ClientAreas { get; set; }

        /// <summary>
        /// The related report variants for the client/vendor relation
        /// </summary>
        public virtual ICollection<ReportVariant> ReportVariants { get; set; }

        /// <summary>
        /// The related client service pricing list
        /// </summary>
        public virtual ICollection<ClientServicePricing> ClientServicePricings { get; set; }

        /// <summary>
        /// Preferences held per client/vendor relation rather than per company.
        /// </summary>
        public virtual ICollection<ReportPreference> ReportPreferences { get; set; }

        /// <summary>
        /// The related client's service level parameters list
        /// </summary>
        public virtual ICollection<ClientServiceLevelParameter> ClientServiceLevelParameters { get; set; }

        /// <summary>
        /// The service orders navigation property
        /// </summary>
        public virtual ICollection<ServiceOrder> ServiceOrders { get; set; }

        /// <summary>
        /// The related list of tool preferences
        /// </summary>
        public virtual ICollection<ToolPreference> ToolPreferences { get; set; }

        /// <summary>
        /// The related list of service agreements
        /// </summary>
        public virtual ICollection<ServiceAgreement> ServiceAgreements { get; set; }
    }
}
