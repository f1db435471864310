/*
 * Carries a service group's settings: company and category ids, name, visibility and description.
 * It also holds a long run of boolean switches, all false unless set, plus a free-text notes
 * field.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ServiceGroupResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public int ServiceCategoryId { get; set; }
        public string ServiceGroupName { get; set; }
        public ServiceGroupVisibility Visibility { get; set; }
        public bool EmergencyAssistance { get; set; }
        public string Description { get; set; }
        public bool IsDeleted { get; set; }
        public bool AllowVendorSelectSpecifications { get; set; }
        public bool AllowClientSelectAsMasterTemplate { get; set; }
        public bool AllowVendorSelectParts { get; set; }
        public bool AllowClientSelectSpecifications { get; set; }
        public bool EnableOneTimeService { get; set; }
        public bool IsServiceTemplate { get; set; }
        public bool IsOrderTemplate { get; set; }
        /// <summary>
        /// IsExternal, IsInternal and IsOutsourced are independent booleans, as are the
        /// on-site/in-house and pickup/ship-to-vendor pairs below. The class lets any combination
        /// be true at once.
        /// </summary>
        public bool IsExternal { get; set; }
        public bool IsInternal { get; set; }
        public bool IsOutsourced { get; set; }
        public bool OnSiteService { get; set; }
        public bool InHouseService { get; set; }
        public bool IsLocalPickup { get; set; }
        public bool IsShipToVendor { get; set; }
        public bool ApplyAsMaster { get; set; }
        public bool IsAllSites { get; set; }
        public bool HideAsFoundAsLeftNotes { get; set; }
        public bool OverrideDefaultNotes { get; set; }
        /// <summary>
        /// This text is kept apart from OverrideDefaultNotes and HideAsFoundAsLeftNotes, and
        /// nothing here requires either flag to match when text is present.
        /// </summary>
        public string CustomAsFoundAsLeftNotes { get; set; }
    }
}
