/*
 * Holds a company's profile and settings: names, legal document numbers, logo bytes, domain, flags
 * for the roles it plays and the modules it hides, pricing and currency, a grace period,
 * reputation and a default service-request handler. Shipping and billing addresses are optional
 * ids paired with Address navigation properties. Navigation collections reach its sites,
 * employees, departments, schedules, pricing, asset pools and more. DataVersion implements
 * IDataVersion.
 */
using Sydabex.Core.Entity;
using Sydabex.Database.Interfaces;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Price;
using Sydabex.Entities.Products;
using Sydabex.Entities.Schedules;
using Sydabex.Entities.Sites;
using Sydabex.Entities.Standards;
using System.Collections.Generic;

namespace Sydabex.Entities.Companies
{
    public class Company : BaseEntity, IDataVersion
    {
        #region Properties

        public bool IsSponsored { get; set; }
        public string ServiceTermsDocumentNumber { get; set; }
        public string PrivacyPolicyDocumentNumber { get; set; }
        public string TermsOfUseDocumentNumber { get; set; }
        public string CompanyName { get; set; }
        public string MainTitle { get; set; }
        public int? ShippingAddressId { get; set; }
        public int? BillingAddressId { get; set; }
        /// <summary>
        /// Nullable bool, so null, true and false are three distinct states; nothing here copies
        /// the shipping address into billing when it is true, and both ids stay independent.
        /// </summary>
        public bool? BillingSameAsShipping { get; set; }
        public byte[] Logo { get; set; }
        public string DomainName { get; set; }
        public string Description { get; set; }
        public string DisclaimerText { get; set; }
        public decimal InterestRate { get; set; }
        /// <summary>
        /// Role flags are independent booleans, so one company can be, for example, both a service
        /// provider and a brand manufacturer.
        /// </summary>
        public bool IsServiceProvider { get; set; }
        public bool IsBrandManufacturer { get; set; }
        public bool IsMerchantSupplier { get; set; }
        public bool IsLifeScience { get; set; }
        public bool IsInternalProvider { get; set; }
        public bool IsAutoGenerateOrders { get; set; }
        /// <summary>
        /// Each hide flag is false on a new instance until set.
        /// </summary>
        public bool HideWorkItems { get; set; }
        public bool HideInvoicesCollections { get; set; }
        public bool HideDocumentManager { get; set; }
        public bool HideProducts { get; set; }
        public bool IncludeSydabexSpecifications { get; set; }
        /// <summary>
        /// Marked with System.Obsolete, so references to it are flagged as obsolete when built, yet
        /// it is still read and written like any other property.
        /// </summary>
        [System.Obsolete]
        public bool UseNewUncertaintyBudget { get; set; }
        public bool HidePricingToClients { get; set; }
        public bool UseNewToolSelectionRule { get; set; }
        public bool LimitToolBySite { get; set; }
        public int? Reputation { get; set; }
        public string AlternativeNames { get; set; }
        public int GracePeriod { get; set; }
        /// <summary>
        /// Not nullable, so every company row holds a currency id, paired with the Currency
        /// navigation property.
        /// </summary>
        public int CurrencyId { get; set; }
        /// <summary>
        /// A string, not an enum, so no set of allowed values is enforced here.
        /// </summary>
        public string DisplayAssetPriority { get; set; }
        /// <summary>
        /// Nullable, so a company may have no default handler.
        /// </summary>
        public int? DefaultServiceRequestHandlerId { get; set; }
        #endregion Properties

        #region Navigation Properties

        public virtual ICollection<Certification> Certifications { get; set; }
        /// <summary>
        /// Vendors and Clients both hold ClientVendor rows as two separate relationships to the
        /// same type, so each must map to its own key on ClientVendor.
        /// </summary>
        public virtual ICollection<ClientVendor> Vendors { get; set; }
        public virtual ICollection<ClientVendor> Clients { get; set; }
        /// <summary>
        /// Qualified as Price.Currency to name the Sydabex.Entities.Price type.
        /// </summary>
        public virtual Price.Currency Currency { get; set; }
        public virtual Address ShippingAddress { get; set; }
        public virtual Address BillingAddress { get; set; }
        public virtual ICollection<Technique> Techniques { get; set; }
        public virtual ICollection<ReportDefinition> ReportDefinitions { get; set; }
        public virtual ICollection<Site> Sites { get; set; }
        public virtual ICollection<ServiceSchedule> ServiceSchedules { get; set; }
        public virtual ICollection<Employee> Employees { get; set; }
        public virtual ICollection<SopType> SopTypes { get; set; }
        public virtual ICollection<AssetPool> AssetPools { get; set; }
        public virtual ICollection<StandardGroup> StandardGroups { get; set; }
        public virtual ICollection<Department> Departments { get; set; }
        public virtual ICollection<ReportVariable> ReportVariables { get; set; }
        public virtual ICollection<ServiceGroup> ServiceGroups { get; set; }
        public virtual ICollection<UncertaintyBudget> UncertaintyBudgets { get; set; }
        public virtual ICollection<ProductPart> ProductParts { get; set; }
        public virtual ICollection<ServiceCharge> ServiceCharges { get; set; }
        public virtual ICollection<ServiceOrderWorkStatus> ServiceOrderWorkStatuses { get; set; }
        public virtual ICollection<OfflineOrderNumber> OfflineOrderNumbers { get; set; }
        public virtual ICollection<ServicePricing> ServicePricings { get; set; }
        public virtual ICollection<ServiceProvider> ServiceProviders { get; set; }
        public virtual ICollection<ClientClass> ClientClasses { get; set; }
        #endregion NavigationProperties

        #region IDataVersion implementation

        /// <summary>
        /// Gets or sets the data version (should be marked with [Timestamp] attribute for concurrency check).
        /// </summary>
        public byte[] DataVersion { get; set; }

        #endregion
    }
}
