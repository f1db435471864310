/*
 * Carries the values of one service segment edit: asset and product, service level with its
 * document references and options, service group, as-found and as-left standard groups, notes,
 * pricing and agreement ids, and a PO number. Besides a settable parameterless form, three
 * factories fill it through one private constructor. CreateWithServiceNotes forces notes and takes
 * every pricing and agreement id. CreateWithoutServiceNotes leaves all pricing, agreement and PO
 * values null with notes not forced. Create lets the caller choose forceNotes while keeping the
 * agreement pricing id null.
 */
namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views {
    public sealed class ServiceSegmentUpdateView {
        public int AssetId { get; set; }
        public int ProductId { get; set; }
        public int? ServiceLevelId { get; set; }
        public bool AllowVendorSelectSpecifications { get; set; }
        public string ServiceLevelName { get; set; }
        public string ServiceLevelCode { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        /// <summary>
        /// The array is stored by reference, with no copy or null check.
        /// </summary>
        public int[] ServiceOptionIds { get; set; }
        public int? ServiceGroupId { get; set; }
        public string ServiceGroupName { get; set; }
        public int? AsFoundStandardGroupId { get; set; }
        public int? AsLeftStandardGroupId { get; set; }
        public string ServiceNotes { get; set; }
        public bool ForceNotes { get; set; }
        /// <summary>
        /// The option update reads this to rank and filter task pricing rows ahead of the order
        /// item's own pricing id, and passes the whole view to the service tag price lookup.
        /// </summary>
        public int? ServicePricingId { get; set; }
        /// <summary>
        /// Among the factories, only CreateWithServiceNotes sets this; the others leave it null
        /// unless the setter is used.
        /// </summary>
        public int? ServiceAgreementPricingId { get; set; }
        public int? ServiceAgreementId { get; set; }
        public int? ServiceAgreementItemId { get; set; }
        public string PoNumber { get; set; }

        /// <summary>
        /// Leaves every property at its default, for callers that fill the view through setters or
        /// object initializers.
        /// </summary>
        public ServiceSegmentUpdateView() { }

        /// <summary>
        /// The parameter list ends with poNumber, serviceNotes and forceNotes, an order unlike the
        /// property list. Because poNumber and serviceNotes are both strings, swapping them in a
        /// factory call would compile and silently mix up the two values.
        /// </summary>
        private ServiceSegmentUpdateView(
            int assetId,
            int productId,
            int? serviceLevelId,
            bool allowVendorSelectSpecifications,
            string serviceLevelName,
            string serviceLevelCode,
            string documentNumber,
            string documentSection,
            int[] serviceOptionIds,
            int? serviceGroupId,
            string serviceGroupName,
            int? asFoundStandardGroupId,
            int? asLeftStandardGroupId,
            int? servicePricingId,
            int? serviceAgreementPricingId,
            int? serviceAgreementId,
            int? serviceAgreementItemId,
            string poNumber,
            string serviceNotes,
            bool forceNotes) {
            this.AssetId = assetId;
            this.ProductId = productId;
            this.ServiceLevelId = serviceLevelId;
            this.AllowVendorSelectSpecifications = allowVendorSelectSpecifications;
            this.ServiceLevelName = serviceLevelName;
            this.ServiceLevelCode = serviceLevelCode;
            this.DocumentNumber = documentNumber;
            this.DocumentSection = documentSection;
            this.ServiceOptionIds = serviceOptionIds;
            this.ServiceGroupId = serviceGroupId;
            this.ServiceGroupName = serviceGroupName;
            this.AsFoundStandardGroupId = asFoundStandardGroupId;
            this.AsLeftStandardGroupId = asLeftStandardGroupId;
            this.ServiceNotes = serviceNotes;
            this.ForceNotes = forceNotes;
            this.ServicePricingId = servicePricingId;
            this.ServiceAgreementPricingId = serviceAgreementPricingId;
            this.ServiceAgreementId = serviceAgreementId;
            this.ServiceAgreementItemId = serviceAgreementItemId;
            this.PoNumber = poNumber;
        }

        /// <summary>
        /// The serviceType argument is stored as ServiceGroupName, and ForceNotes is always true.
        /// </summary>
        public static ServiceSegmentUpdateView CreateWithServiceNotes(
            int assetId,
            int productId,
            int? serviceLevelId,
            bool allowVendorSelectSpecifications,
            string serviceLevelName,
            string serviceLevelCode,
            string documentNumber,
            string documentSection,
            int[] serviceOptionIds,
            int? serviceGroupId,
            string serviceType,
            int? asFoundStandardGroupId,
            int? asLeftStandardGroupId,
            int? servicePricingId,
            int? serviceAgreementPricingId,
            int? serviceAgreementId,
            int? serviceAgreementItemId,
            string poNumber,
            string serviceNotes) {
            return new ServiceSegmentUpdateView(
                assetId,
                productId,
                serviceLevelId,
                allowVendorSelectSpecifications,
                serviceLevelName,
                serviceLevelCode,
                documentNumber,
                documentSection,
                serviceOptionIds,
                serviceGroupId,
                serviceType,
                asFoundStandardGroupId,
                asLeftStandardGroupId,
                servicePricingId,
                serviceAgreementPricingId,
                serviceAgreementId,
                serviceAgreementItemId,
                poNumber,
                serviceNotes,
                true);
        }

        /// <summary>
        /// The serviceNotes argument is still stored and only ForceNotes is false. The
        /// servicePricingId, serviceAgreementPricingId, serviceAgreementId, serviceAgreementItemId
        /// and poNumber slots are passed as default, which is null for each.
        /// </summary>
        public static ServiceSegmentUpdateView CreateWithoutServiceNotes(
            int assetId,
            int productId,
            int? serviceLevelId,
            bool allowVendorSelectSpecifications,
            string serviceLevelName,
            string serviceLevelCode,
            string documentNumber,
            string documentSection,
            int[] serviceOptionIds,
            int? serviceGroupId,
            string serviceGroupName,
            int? asFoundStandardGroupId,
            int? asLeftStandardGroupId,
            string serviceNotes) {
            return new ServiceSegmentUpdateView(
                assetId,
                productId,
                serviceLevelId,
                allowVendorSelectSpecifications,
                serviceLevelName,
                serviceLevelCode,
                documentNumber,
                documentSection,
                serviceOptionIds,
                serviceGroupId,
                serviceGroupName,
                asFoundStandardGroupId,
                asLeftStandardGroupId,
                default,
                default,
                default,
                default,
                default,
                serviceNotes,
                false);
        }

        /// <summary>
        /// servicePricingId must be passed but may be null. The agreement ids and PO number default
        /// to null when omitted, and ServiceAgreementPricingId is always null here.
        /// </summary>
        public static ServiceSegmentUpdateView Create(
            int assetId,
            int productId,
            int? serviceLevelId,
            bool allowVendorSelectSpecifications,
            string serviceLevelName,
            string serviceLevelCode,
            string documentNumber,
            string documentSection,
            int[] serviceOptionIds,
            int? serviceGroupId,
            string serviceGroupName,
            int? asFoundStandardGroupId,
            int? asLeftStandardGroupId,
            string serviceNotes,
            bool forceNotes,
            int? servicePricingId,
            int? serviceAgreementId = null,
            int? serviceAgreementItemId = null,
            string poNumber = null) {
            return new ServiceSegmentUpdateView(
                assetId,
                productId,
                serviceLevelId,
                allowVendorSelectSpecifications,
                serviceLevelName,
                serviceLevelCode,
                documentNumber,
                documentSection,
                serviceOptionIds,
                serviceGroupId,
                serviceGroupName,
                asFoundStandardGroupId,
                asLeftStandardGroupId,
                servicePricingId,
                default,
                serviceAgreementId,
                serviceAgreementItemId,
                poNumber,
                serviceNotes,
                forceNotes);
        }
    }
}
