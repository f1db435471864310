/*
 * Holds a company's profile and settings: legal document numbers, name and title, logo bytes,
 * domain, description and disclaimer. It also has role flags such as service provider or
 * manufacturer, and toggles that hide work items, invoices, documents, products and pricing.
 * Numeric settings cover interest rate, grace period, currency and reputation. Shipping and
 * billing address ids are optional and each pairs with an Address navigation, and DataVersion
 * carries the record's version bytes.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Companies
{
    public class Company : BaseEntity, IDataVersion
    {
        public bool IsSponsored { get; set; }
        public string ServiceTermsDocumentNumber { get; set; }
        public string PrivacyPolicyDocumentNumber { get; set; }
        public string TermsOfUseDocumentNumber { get; set; }

        public string CompanyName { get; set; }

        public string MainTitle { get; set; }

        public int? ShippingAddressId { get; set; }

        public int? BillingAddressId { get; set; }

        /// <summary>
        /// A nullable bool, so it has three states: true, false and unset; BillingAddressId is
        /// stored regardless of its value.
        /// </summary>
        public bool? BillingSameAsShipping { get; set; }

        public byte[] Logo { get; set; }

        public string DomainName { get; set; }

        public string Description { get; set; }

        public string DisclaimerText { get; set; }

        public decimal InterestRate { get; set; }

        public bool IsServiceProvider { get; set; }

        public bool IsBrandManufacturer { get; set; }

        public bool IsMerchantSupplier { get; set; }

        public bool IsLifeScience { get; set; }

        public bool IsInternalProvider { get; set; }

        public bool IsAutoGenerateOrders { get; set; }

        public bool HideWorkItems { get; set; }

        public bool HideInvoicesCollections { get; set; }

        public bool HideDocumentManager { get; set; }

        public bool HideProducts { get; set; }

        public bool IncludeSydabexSpecifications { get; set; }

        /// <summary>
        /// Marked Obsolete, so any use compiles with a warning, yet it remains a settable property.
        /// </summary>
        [Obsolete]
        public bool UseNewUncertaintyBudget { get; set; }

        public bool HidePricingToClients { get; set; }

        public string DisplayAssetPriority { get; set; }

        public bool LimitToolBySite { get; set; }

        /// <summary>
        /// Nullable, so a company may have no reputation value.
        /// </summary>
        public int? Reputation { get; set; }

        /// <summary>
        /// Contains all alternative names for this instance, separated by '/'
        /// </summary>
        public string AlternativeNames { get; set; }

        public int GracePeriod { get; set; }

        public int CurrencyId { get; set; }

        public int? DefaultServiceRequestHandlerId { get; set; }

        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Setting this to true will cause Sydabex to include out of tolerance tools when using the tool selection.
        /// </summary>
        public bool UseNewToolSelectionRule { get; set; }
        public virtual Address ShippingAddress { get; set; }
        public virtual Address BillingAddress { get; set; }


    }
}
