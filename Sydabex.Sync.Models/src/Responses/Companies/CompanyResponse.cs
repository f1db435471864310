using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Companies
{
    /// <summary>
    /// Company record with its documents, roles, display flags and defaults.
    /// </summary>
    public sealed class CompanyResponse : BaseResponse
    {
        public bool IsSponsored { get; set; }
        public string ServiceTermsDocumentNumber { get; set; }
        public string PrivacyPolicyDocumentNumber { get; set; }
        public string TermsOfUseDocumentNumber { get; set; }
        public string CompanyName { get; set; }
        public string MainTitle { get; set; }
        /// <summary>
        /// Nullable address ids are null when the address is not set.
        /// </summary>
        public int? ShippingAddressId { get; set; }
        public int? BillingAddressId { get; set; }
        /// <summary>
        /// Nullable, so null is a third state beside true and false.
        /// </summary>
        public bool? BillingSameAsShipping { get; set; }
        /// <summary>
        /// Logo image as raw bytes.
        /// </summary>
        public byte[] Logo { get; set; }
        public string DomainName { get; set; }
        public string Description { get; set; }
        public string DisclaimerText { get; set; }
        public bool IsServiceProvider { get; set; }
        public bool UseNewToolSelectionRule { get; set; }
        public bool IsBrandManufacturer { get; set; }
        public bool IsMerchantSupplier { get; set; }
        public bool IsLifeScience { get; set; }
        public bool IsInternalProvider { get; set; }
        public bool IsAutoGenerateOrders { get; set; }
        public bool HideWorkItems { get; set; }
        public bool HideInvoicesCollections { get; set; }
        public bool HideDocumentManager { get; set; }
        public bool HideProducts { get; set; }
        /// <summary>
        /// Asset priority display is kept as text.
        /// </summary>
        public string DisplayAssetPriority { get; set; }
        public bool IncludeSydabexSpecifications { get; set; }
        /// <summary>
        /// Null when the company has no reputation value.
        /// </summary>
        public int? Reputation { get; set; }
        public string AlternativeNames { get; set; }
        /// <summary>
        /// No unit is stated for the grace period here.
        /// </summary>
        public int GracePeriod { get; set; }

        /// <summary>
        /// Indica que servicerequesthandler esta por defecto para crear ordenes de sercivio
        ///  en esa compañia.
        /// </summary>
        public int? DefaultServiceRequestHandlerId { get; set; }

        /// <summary>
        /// La currency por defecto.
        /// </summary>
        public int CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the interest rate.
        /// </summary>
        public decimal InterestRate { get; set; }

        /// <summary>
        /// Version bytes from the server, kept as received.
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if hide prices to client or not.
        /// </summary>
        public bool HidePricingToClients { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether limits the selection of calibration tool based on the site.
        /// </summary>
        public bool LimitToolBySite { get; set; }
    }
}
