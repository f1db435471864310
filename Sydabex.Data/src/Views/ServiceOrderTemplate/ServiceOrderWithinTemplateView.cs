/*
 * A service group as placed inside an order template: its id, name, description, on-site,
 * in-house, all-sites, pickup and ship-to-vendor flags, its requests, and its template charges and
 * parts.
 */
using System.Collections.Generic;
using ServiceGroupRequestImpl = Sydabex.Data.Views.ServiceGroupRequests.ServiceGroupRequestView;

namespace Sydabex.Data.Views.ServiceOrderTemplate
{
    public sealed class ServiceOrderWithinTemplateView
    {
        public int ServiceGroupId { get; set; }
        public string ServiceGroupName { get; set; }
        public string Description { get; set; }
        public bool OnSiteService { get; set; }
        public bool IsAllSites { get; set; }
        public bool InHouseService { get; set; }
        public bool IsLocalPickup { get; set; }
        public bool IsShipToVendor { get; set; }
        /// <summary>
        /// The alias refers to ServiceGroupRequestView from the ServiceGroupRequests namespace.
        /// </summary>
        public List<ServiceGroupRequestImpl> ServiceGroupRequests { get; set; }

        public List<ServiceOrderChargeView> ServiceGroupCharges { get; set; }
        public List<ServicePartView> ServiceGroupParts { get; set; }
    }
}
