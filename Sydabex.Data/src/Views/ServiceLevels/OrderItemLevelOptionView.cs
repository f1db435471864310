/*
 * Holds the service level chosen for one service order item: its group, vendor, code and document
 * reference, as-found and as-left standard group ids, client notes, the selected option ids, and
 * optional pricing and agreement links with a PO number.
 */
using System.Collections.Generic;

namespace Sydabex.Data.Views.ServiceLevels
{
    public sealed class OrderItemLevelOptionView
    {
        public int ServiceOrderItemId { get; set; }
        public int ServiceLevelId { get; set; }
        public int VendorCompanyId { get; set; }
        public int ServiceGroupId { get; set; }
        public bool AllowVendorSelectSpecifications { get; set; }
        public string ServiceLevelName { get; set; }
        public string ServiceGroupName { get; set; }
        public string ServiceLevelCode { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
        public int? AsFoundStandardGroupId { get; set; }
        public int? AsLeftStandardGroupId { get; set; }
        public string ClientNotes { get; set; }
        /// <summary>
        /// The list has no initializer, so it stays null until a caller assigns it.
        /// </summary>
        public List<int> OptionIds { get; set; }
        public int? ServicePricingId { get; set; }
        public int? ServiceAgreementId { get; set; }
        public string ServiceAgreementPoNumber { get; set; }
    }
}
