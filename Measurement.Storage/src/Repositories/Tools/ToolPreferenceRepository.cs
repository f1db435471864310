/*
 * Selects candidate tools for an asset by running one raw SQL query through the measurement unit
 * of work with Dapper. Each ToolPreference row is checked against an AssetToolPreferenceFilter.
 * Each match gives its tool, custodian, range limits, parameter and auto-select flag.
 */
using System;
using System.Collections.Generic;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using MeasurementCommon.Storage.Persistence.Uow;
using Sydabex.Core.Shared.Views;
using Sydabex.Core.Shared.Filters;
using Dapper;
using Sydabex.Core.Lib.Models.Measurements;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Tools;

namespace Measurement.Storage.Repositories.Tools
{
    public class ToolPreferenceRepository : IToolPreferenceRepository
    {
        /// <summary>
        /// Unit of work that runs the raw query.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        public ToolPreferenceRepository(IMeasurementUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// With EmployeeId null every preference passes the employee check. Otherwise a preference
        /// marked EmployeeToolOnly passes only when the asset's custodian is that employee.
        /// IsCalibrationCurrent requires the tool's NextServiceDate to be unset or not before
        /// today's date. InPreviousOrder requires the tool to appear in at least one measurement
        /// linked to any service order item.
        /// </summary>
        public async Task<List<ToolPreferenceSelectionView>> GetToolPreferenceSelectionViewsAsync(AssetToolPreferenceFilter filter)
        {
            // A preference column that is NULL acts as a wildcard, and a set column must equal the
            // filter value. A null filter value never compares equal, so preferences that set that
            // column drop out. The attribute block passes when a preference sets neither name nor
            // value. When a name is set, asset @AssetId must carry that attribute directly or
            // through its product, and a null value matches any value. A preference with a value
            // but no name matches neither branch. DISTINCT removes repeats produced by the joins.
            const string query = $@"SELECT DISTINCT
	_tool.Id AS ToolId
	,_asset.CustodianId
	,_toolPreference.RangeMin as RangeMin
	,_toolPreference.RangeMax as RangeMax
	,_toolPreference.ParameterId as ParameterId
	,_toolPreference.AutoSelect
FROM ToolPreference AS _toolPreference
join Tool AS _tool on _toolPreference.ToolId = _tool.Id
JOIN Asset AS _asset ON _tool.AssetId = _asset.Id
JOIN Site AS _site ON _site.Id = _asset.SiteId
WHERE
    (_site.CompanyId = @CompanyId) AND
	(@EmployeeId IS NULL OR (_toolPreference.EmployeeToolOnly = 1 AND _asset.CustodianId = @EmployeeId) OR _toolPreference.EmployeeToolOnly = 0) AND
	(
		(_toolPreference.AssetTag IS NULL OR  @AssetTag = _toolPreference.AssetTag) AND
		(_toolPreference.AssetSerialNumber IS NULL OR  @SerialNumber = _toolPreference.AssetSerialNumber) AND
		(_toolPreference.AssetVendorTag IS NULL OR @VendorTag = _toolPreference.AssetVendorTag) AND
		(_toolPreference.ServiceLevelId IS NULL OR @ServiceLevelId = _toolPreference.ServiceLevelId) AND
		(_toolPreference.ClientVendorId IS NULL OR @ClientVendorId = _toolPreference.ClientVendorId) AND

		(_toolPreference.IsCalibrationCurrent = 0 OR (_toolPreference.IsCalibrationCurrent = 1 AND (_tool.NextServiceDate IS NULL OR _tool.NextServiceDate >= date('now')))) AND
		(_toolPreference.InPreviousOrder = 0 OR _toolPreference.InPreviousOrder = 1 AND exists(
                select 1
                from MeasurementTool AS measurementTool
                join Measurement as measurement ON measurementTool.Id = measurement.MeasurementToolId
                join ServiceOrderItem as _soi on measurement.ServiceOrderItemId = _soi.Id
                where measurementTool.ToolId = _tool.Id
            )
		)
	)  AND
    (
		(_toolPreference.AssetAttributeName IS NULL AND _toolPreference.AssetAttributeValue IS NULL) OR
		(
			_toolPreference.AssetAttributeName IS NOT NULL AND exists (
				SELECT 1
				FROM Asset as _asset
				LEFT JOIN AssetAttribute AS _assetAttribute ON _asset.Id = _assetAttribute.AssetId
				LEFT JOIN Attribute AS _attribute ON _assetAttribute.AttributeId = _attribute.Id
				LEFT JOIN ProductAttribute AS _productAttribute ON _asset.ProductId = _productAttribute.ProductId
				LEFT JOIN Attribute AS _attributeByProduct ON _productAttribute.AttributeId = _attributeByProduct.Id
				WHERE
					(_asset.Id = @AssetId) AND
					(
					(_toolPreference.AssetAttributeName = _attribute.Name OR _attributeByProduct.Name = _toolPreference.AssetAttributeName) AND
					(_toolPreference.AssetAttributeValue IS NULL OR _assetAttribute.Value = _toolPreference.AssetAttributeValue OR _productAttribute.Value = _toolPreference.AssetAttributeValue)
					)
			)
		)
	)";

            // Null tag, serial number, vendor tag and service level are sent as DBNull.Value so
            // they bind as SQL NULL. CompanyId limits results to tools on that company's sites.
            var parameters = new
            {
                IsActive = 1,
                AssetId = filter.AssetId,
                AssetTag = filter.AssetTag ?? (object)DBNull.Value,
                SerialNumber = filter.SerialNumber ?? (object)DBNull.Value,
                VendorTag = filter.VendorTag ?? (object)DBNull.Value,
                ClientVendorId = filter.ClientVendorId,
                ServiceLevelId = filter.ServiceLevelId ?? (object)DBNull.Value,
                CompanyId = filter.CompanyId,
                EmployeeId = filter.EmployeeId
            };

            return await _uow.QueryAsync<ToolPreferenceSelectionView>(query, parameters);
        }

        public async Task<AssetToolPreferenceView> GetAssetToolPreferenceViewAsync(int measurementBatchId)
        {
            return null;
        }
    }
}
