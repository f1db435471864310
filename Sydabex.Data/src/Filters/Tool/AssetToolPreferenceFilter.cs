/*
 * Gathers the values that drive tool selection for an asset into one object whose properties
 * cannot be changed from outside. Create copies the asset identifiers from the optional view,
 * takes company, employee and today's date from the session context, and passes the tool type and
 * area through unchanged.
 */
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Views;
using System;

namespace Sydabex.Data.Filters.Tool
{
    /// <summary>
    /// Criteria for choosing tools for an asset, built only through Create so that the properties
    /// stay read-only.
    /// </summary>
    public class AssetToolPreferenceFilter
    {
        public ToolFilter ToolFilter { get; private set; }
        public int CompanyId { get; private set; }
        public int EmployeeId { get; private set; }
        public int? ToolTypeId { get; private set; }
        /// <summary>
        /// Stays null whenever the context does not limit tools by site, even when the view carries
        /// a site.
        /// </summary>
        public int? VendorSiteId { get; private set; }
        public int? AssetId { get; private set; }
        public string AssetTag { get; private set; }
        public string SerialNumber { get; private set; }
        public string VendorTag { get; private set; }
        public int? ClientVendorId { get; private set; }
        public int? ServiceLevelId { get; private set; }
        public int? AreaId { get; private set; }
        /// <summary>
        /// Only the date part of the device's local time, with the time of day set to midnight, so
        /// comparisons against it work by whole days.
        /// </summary>
        public DateTime Today { get; private set; }

        /// <summary>
        /// A null view leaves all asset fields null. The context must not be null, because its
        /// members are read directly.
        /// </summary>
        public static AssetToolPreferenceFilter Create(ToolFilter toolFilter,
            AssetToolPreferenceView assetToolPreferenceView, ISydabexContext sydabexContext,
            int? toolTypeId, int? areaId)
        {
            // The object initializer can set the private setters because it runs inside the class;
            // code outside cannot change the values afterwards.
            return new AssetToolPreferenceFilter
            {
                ToolFilter = toolFilter,
                AssetId = assetToolPreferenceView?.AssetId,
                AssetTag = assetToolPreferenceView?.AssetTag,
                SerialNumber = assetToolPreferenceView?.SerialNumber,
                VendorTag = assetToolPreferenceView?.VendorTag,
                ClientVendorId = assetToolPreferenceView?.ClientVendorId,
                ServiceLevelId = assetToolPreferenceView?.ServiceLevelId,
                VendorSiteId = sydabexContext.LimitToolBySite ? assetToolPreferenceView?.VendorSiteId : default(int?),

                CompanyId = sydabexContext.CompanyId,
                EmployeeId = sydabexContext.EmployeeId,
                ToolTypeId = toolTypeId,
                AreaId = areaId,
                Today = sydabexContext.ClientLocalTime.Date,
            };
        }
    }
}
