/*
 * Flat read model describing an order item's service level and group, vendor company, as-found and
 * as-left standards, client notes, selected option ids, pricing and agreement links. It only
 * carries data; the nullable ids mark links an item may lack.
 */
using System.Collections.Generic;

namespace ServiceOrderCommon.Domain.Views.ServiceOrderItem
{
    public sealed class OrderItemLevelOptionsView
    {
        public int ServiceOrderItemId{get;set;}
        public int ServiceLevelId {get;set;}
        public int VendorCompanyId {get;set;}
        public int ServiceGroupId {get;set;}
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
        /// Ids of the selected service options; not initialised here, so it stays null until
        /// assigned.
        /// </summary>
        public List<int> OptionIds { get; set; }
        public int? ServicePricingId { get; set; }
        public int? ServiceAgreementId { get; set; }
        public int? ServiceAgreementItemId { get; set; }
        public string ServiceAgreementPoNumber { get; set; }
    }
}
