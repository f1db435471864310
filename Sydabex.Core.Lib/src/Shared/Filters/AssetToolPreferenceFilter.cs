using System;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Views;

namespace Sydabex.Core.Shared.Filters
{
    /// <summary>
    /// Criteria for choosing preferred tools for an asset, built only through Create so that the
    /// properties stay read-only.
    /// </summary>
    public class AssetToolPreferenceFilter
    {
        public ToolFilter ToolFilter { get; private set; }
        public int CompanyId { get; private set; }
        public int EmployeeId { get; private set; }
        public int? ToolTypeId { get; private set; }
        public int? VendorSiteId { get; private set; }
        public int? AssetId { get; private set; }
        public string AssetTag { get; private set; }
        public string SerialNumber { get; private set; }
        public string VendorTag { get; private set; }
        public int? ClientVendorId { get; private set; }
        public int? ServiceLevelId { get; private set; }
        public int? AreaId { get; private set; }
        public DateTime Today { get; private set; }

        /// <summary>
        /// A null view leaves all asset fields null. The vendor site is taken from the view only
        /// when tools are limited by site.
        /// </summary>
        public static AssetToolPreferenceFilter Create(ToolFilter toolFilter,
            AssetToolPreferenceView assetToolPreferenceView, bool limitToolBySite, int companyId,
            int employeeId, DateTime clientLocalTime, int? toolTypeId, int? areaId)
        {
            return new AssetToolPreferenceFilter
            {
                ToolFilter = toolFilter,
                AssetId = assetToolPreferenceView?.AssetId,
                AssetTag = assetToolPreferenceView?.AssetTag,
                SerialNumber = assetToolPreferenceView?.SerialNumber,
                VendorTag = assetToolPreferenceView?.VendorTag,
                ClientVendorId = assetToolPreferenceView?.ClientVendorId,
                ServiceLevelId = assetToolPreferenceView?.ServiceLevelId,
                VendorSiteId = limitToolBySite ? assetToolPreferenceView?.VendorSiteId : default(int?),

                CompanyId = companyId,
                EmployeeId = employeeId,
                ToolTypeId = toolTypeId,
                AreaId = areaId,
                Today = clientLocalTime.Date,
            };
        }
    }
}
