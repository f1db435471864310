using System.Collections.Generic;

namespace MeasurementCommon.Storage.Repositories.Standards.Filters
{
    /// <summary>
    /// Filter for selecting equipment standards by filter ids and by client, vendor and asset
    /// company.
    /// </summary>
    public class SelectStandardFilter
    {
        #region Constructors
        /// <summary>
        /// Public constructor usually to be used when we need to fetch some set of equipment standards and client, vendor and asset company.
        /// </summary>
        /// <param name="filterIds">Ids of <see cref="MeasurementCommon.Domain.Models.Measurements.Measurement"/>s (measurement point/tool ids), service order item ids...</param>
        /// <param name="clientCompanyId">Client company id.</param>
        /// <param name="vendorCompanyId">Vendor company id.</param>
        /// <param name="assetCompanyId">Asset company id.</param>
        public SelectStandardFilter(
            int[] filterIds,
            int clientCompanyId,
            int vendorCompanyId,
            int assetCompanyId,
            bool includeSydabexSpecifications = false)
        {
            // The meaning of these ids depends on the caller, for example service order item ids
            // or measurement tool ids.
            FilterIds = filterIds;
            ClientCompanyId = clientCompanyId;
            VendorCompanyId = vendorCompanyId;
            AssetCompanyId = assetCompanyId;
            IncludeSydabexSpecifications = includeSydabexSpecifications;
        }

        /// <summary>
        /// Public constructor usually to be used when we need to fetch some set of equipment standards and client, vendor and asset company.
        /// </summary>
        /// <param name="clientCompanyId">Client company id.</param>
        /// <param name="vendorCompanyId">Vendor company id.</param>
        /// <param name="assetCompanyId">Asset company id.</param>
        public SelectStandardFilter(
            int clientCompanyId,
            int vendorCompanyId,
            int assetCompanyId,
            bool includeSydabexSpecifications = false)
        {
            // FilterIds stays null here until SetFilterIds or SetFilterId is called.
            ClientCompanyId = clientCompanyId;
            VendorCompanyId = vendorCompanyId;
            AssetCompanyId = assetCompanyId;
            IncludeSydabexSpecifications = includeSydabexSpecifications;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Public method to update filter ids.
        /// </summary>
        /// <param name="ids">Collection of ids.</param>
        public void SetFilterIds(IEnumerable<int> ids)
        {
            // Replaces the whole id collection; the given sequence is stored as it is, not copied.
            FilterIds = ids;
        }

        /// <summary>
        /// Public method to update filter ids with a single id.
        /// </summary>
        /// <param name="id">Filter id.</param>
        public void SetFilterId(int id)
        {
            // Wraps the single id in a one-element array so consumers always see a collection.
            FilterIds = new int[] { id };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Collection of filter ids (ex. service order item ids or measurement tool ids...).
        /// </summary>
        public IEnumerable<int> FilterIds { get; set; }
        /// <summary>
        /// Client company id.
        /// </summary>
        public int ClientCompanyId { get; set; }
        /// <summary>
        /// Vendor company id.
        /// </summary>
        public int VendorCompanyId { get; set; }
        /// <summary>
        /// Asset (tool) owner company id, only for measurement tool standards.
        /// </summary>
        public int AssetCompanyId { get; set; }
        /// <summary>
        /// False by default in both constructors; true also brings in Sydabex specifications.
        /// </summary>
        public bool IncludeSydabexSpecifications { get; set; }
        #endregion
    }
}
