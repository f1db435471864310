/*
 * Defines a company's service group inside a category: name, description, visibility, many
 * independent behaviour flags and as-found/as-left notes settings. It owns collections of levels,
 * types, options, measurements, template sites, charges, requested tasks and parts. The entity
 * holds data only; none of its flags are checked against each other here.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;

namespace Sydabex.Entities.Levels
{
    public class ServiceGroup : BaseEntity
    {
        public int CompanyId { get; set; }

        public int ServiceCategoryId { get; set; }

        public string ServiceGroupName { get; set; }

        public ServiceGroupVisibility Visibility { get; set; }

        public bool EmergencyAssistance { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// A flag rather than a removal, so when it is set the row and its child collections stay
        /// in place.
        /// </summary>
        public bool IsDeleted { get; set; }

        public bool AllowVendorSelectSpecifications { get; set; }

        public bool AllowVendorSelectParts { get; set; }

        public bool AllowClientSelectSpecifications { get; set; }

        public bool AllowClientSelectAsMasterTemplate { get; set; }

        public bool EnableOneTimeService { get; set; }

        public bool IsServiceTemplate { get; set; }

        public bool IsOrderTemplate { get; set; }

        /// <summary>
        /// IsExternal, IsInternal and IsOutsourced are separate booleans, so nothing here stops
        /// more than one being true at once. The same holds for OnSiteService/InHouseService and
        /// for IsLocalPickup/IsShipToVendor.
        /// </summary>
        public bool IsExternal { get; set; }

        public bool IsInternal { get; set; }

        public bool IsOutsourced { get; set; }

        public bool OnSiteService { get; set; }

        public bool InHouseService { get; set; }

        public bool IsLocalPickup { get; set; }

        public bool IsShipToVendor { get; set; }

        /// <summary>
        /// Determines whether the servicegroup settings
        /// has been applied ot a servicelevel.
        /// </summary>
        public bool ApplyAsMaster { get; set; }

        /// <summary>
        /// Determines if selecting ALL SITES, the order template will be used in all of them.
        /// </summary>
        public bool IsAllSites { get; set; }

        /// <summary>
        /// Custom text for as-found/as-left notes. HideAsFoundAsLeftNotes and OverrideDefaultNotes
        /// are stored beside it, with no rule here tying the three together.
        /// </summary>
        public string CustomAsFoundAsLeftNotes { get; set; }

        public bool HideAsFoundAsLeftNotes { get; set; }

        /// <summary>
        /// Handles where the notes needs to be applied.
        /// </summary>
        public bool OverrideDefaultNotes { get; set; }

        /// <summary>
        /// ServiceLevel rows point back here through their required ServiceGroupId.
        /// </summary>
        public virtual ICollection<ServiceLevel> ServiceLevels { get; set; }

        public virtual ICollection<ServiceType> ServiceTypes { get; set; }

        public virtual ICollection<ServiceOption> ServiceOptions { get; set; }

        public virtual ICollection<ServiceMeasurement> ServiceMeasurements { get; set; }

        public virtual Companies.Company Company { get; set; }

        public virtual ServiceCategory ServiceCategory { get; set; }

        public virtual ICollection<ServiceTemplateSite> ServiceTemplateSites { get; set; }

        public virtual ICollection<ServiceGroupCharge> ServiceGroupCharges { get; set; }

        public virtual ICollection<ServiceGroupRequest> ServiceGroupRequests { get; set; }

        public virtual ICollection<ServiceGroupPart> ServiceGroupParts { get; set; }
    }
}
