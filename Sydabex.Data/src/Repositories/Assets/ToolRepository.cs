/*
 * Reads tool lists and tool counts with hand-written SQLite queries run through the unit of work's
 * QueryAsync and QueryFirstAsync, with columns aliased to names such as ToolId and AssetTag for
 * the view types. Each method builds one query string, binds named SqliteParameter values and
 * returns the mapped rows. Every query leaves out assets whose RetirmentDate is set. Optional
 * filters come in two styles: some methods append an AND clause only for a non-null argument,
 * others keep fixed SQL and pass DBNull so that an "@X IS NULL OR ..." test switches the filter
 * off. The count method repeats the selection rules of the personal, company, recently used and
 * area queries in its own subqueries, so a rule changed in a list method is not changed in its
 * count.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Sydabex.Core.Shared;
using Sydabex.Data.Filters.Tool;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Data.Views.Tools;
using Sydabex.Entities.Assets;
using SimpleInjector;

namespace Sydabex.Data.Repositories.Assets
{
    /// <summary>
    /// Repository for Tool entities whose read methods run raw SQL through the unit of work instead
    /// of the base repository; the base class receives only the DatabaseContext.
    /// </summary>
    sealed class ToolRepository : Repository<Sydabex.Entities.Assets.Tool>, IToolRepository
    {
        /// <summary>
        /// Runs every query in this class; set once in the constructor and never replaced.
        /// </summary>
        private readonly IUnitOfWork _uow;

        /// <summary>
        /// Keeps the unit of work for the query methods and hands the context to the base
        /// repository.
        /// </summary>
        public ToolRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Lists non-retired tools with asset, site, type and manufacturer details, sorted by asset
        /// tag and narrowed by each argument that has a value. With all four arguments null it
        /// returns every non-retired tool that has a site, a tool type and a product, across all
        /// companies.
        /// </summary>
        public async Task<List<FulfilmentToolView>> GetToolViewsAsync(int? toolTypeId, int? employeeId,
            int? companyId, int? vendorSiteId)
        {
            // The inner joins drop tools whose asset lacks a site, tool type or product; the LEFT
            // JOIN keeps products without a manufacturer, and ifnull prefers the asset's own
            // AssetMaker, falling back to the manufacturer name, which can itself be NULL.
            var query = @"SELECT
Tool.Id as ToolId,
Tool.AssetId as AssetId,
Asset.AssetTag as AssetTag,
Asset.AssetUser as AssetUser,
Asset.EquipmentId as EquipmentId,
Asset.SerialNumber as SerialNumber,
ToolType.ToolTypeName as ToolTypeName,
Tool.NextServiceDate as NextServiceDate,
Tool.LastServiceDate as LastServiceDate,
Tool.Name as ToolName,
Tool.Description as ToolDescription,
Site.SiteName as ToolSite,
Tool.ToolTypeId as ToolTypeId,
ifnull(Asset.AssetMaker, Manufacturer.Name) as ManufacturerName

FROM Tool as tool
JOIN Asset as asset ON tool.AssetId = asset.Id
JOIN Site as site ON Asset.SiteId = site.Id
JOIN ToolType as toolType ON tool.ToolTypeId = toolType.Id
JOIN Product product on product.Id = asset.ProductId
LEFT JOIN Manufacturer as manufacturer ON product.ManufacturerId = manufacturer.Id

WHERE
asset.RetirmentDate IS NULL";

            // Each optional filter adds both its clause and its parameter only when the argument
            // has a value, so a null argument leaves both out. For example companyId = 3 with the
            // other three null adds only the site.CompanyId test and binds only @CompanyId.
            SqliteParameter companyIdParameter = null;
            if (companyId != null)
            {
                query += $" AND site.CompanyId = @CompanyId{System.Environment.NewLine}";
                companyIdParameter = new SqliteParameter("@CompanyId", companyId);
            }

            SqliteParameter employeeIdParameter = null;
            // Matches the employee only as the asset's custodian; AssetEmployee links are not
            // consulted here, unlike the preference-based queries below.
            if (employeeId != null)
            {
                query += $" AND asset.CustodianId = @EmployeeId{System.Environment.NewLine}";
                employeeIdParameter = new SqliteParameter("@EmployeeId", employeeId);
            }

            SqliteParameter toolTypeIdParameter = null;
            if (toolTypeId != null)
            {
                query += $" AND tool.ToolTypeId = @ToolTypeId{System.Environment.NewLine}";
                toolTypeIdParameter = new SqliteParameter("@ToolTypeId", toolTypeId);
            }
            
            // The clause and the SqliteParameter both use the name @VendorSiteIdParameter; they
            // must stay identical for the value to bind.
            SqliteParameter vendorSiteIdParameter = null;
            if (vendorSiteId != null)
            {
                query += $" AND site.Id = @VendorSiteIdParameter{System.Environment.NewLine}";
                vendorSiteIdParameter = new SqliteParameter("@VendorSiteIdParameter", vendorSiteId);
            }

            // Appended after all filters so that every AND clause ends up inside the WHERE part
            // rather than after the sort.
            query += $" ORDER BY asset.AssetTag";

            // Parameters are bound by name, so their order here does not matter; any still null
            // belong to filters that were not added to the SQL.
            return await _uow.QueryAsync<FulfilmentToolView>(query, toolTypeIdParameter,
                employeeIdParameter, companyIdParameter, vendorSiteIdParameter);
        }

        public async Task<List<FulfilmentToolView>> GetMyToolViewsAsync(int? toolTypeId, int employeeId,
            int? vendorSiteId, AssetToolPreferenceFilter filter)
        {
            // Product is a LEFT JOIN here, so assets without a product stay listed. Because AND
            // binds tighter than OR, the last condition reads A OR (B AND C AND D): A passes tools
            // with a preference row, tools held by or linked to @EmployeeId, or all tools when
            // @EmployeeId is NULL; B needs EmployeeToolOnly = 0 or custody; C needs each non-null
            // preference field to equal its filter value, plus calibration and previous-order
            // checks; D is the attribute test. Example: @EmployeeId = 7, no preference row,
            // custodian 5, no link: A and B are NULL, so the tool is dropped.
            var query = @"SELECT
Tool.Id as ToolId,
Tool.AssetId as AssetId,
Asset.AssetTag as AssetTag,
Asset.AssetUser as AssetUser,
Asset.EquipmentId as EquipmentId,
Asset.SerialNumber as SerialNumber,
ToolType.ToolTypeName as ToolTypeName,
Tool.NextServiceDate as NextServiceDate,
Tool.LastServiceDate as LastServiceDate,
Tool.Name as ToolName,
Tool.Description as ToolDescription,
Site.SiteName as ToolSite,
Tool.ToolTypeId as ToolTypeId,
ifnull(Asset.AssetMaker, Manufacturer.Name) as ManufacturerName

FROM Tool as tool
JOIN ToolType as toolType ON tool.ToolTypeId = toolType.Id
JOIN Asset as asset ON tool.AssetId = asset.Id
JOIN Site as site ON Asset.SiteId = site.Id
LEFT JOIN Product as product ON Asset.ProductId = product.Id
LEFT JOIN Manufacturer as manufacturer ON product.ManufacturerId = manufacturer.Id
LEFT JOIN ToolPreference AS _toolPreference ON _toolPreference.ToolId = tool.Id
LEFT JOIN AssetEmployee auser on asset.Id = auser.AssetId AND auser.EmployeeId=@EmployeeId

WHERE
asset.RetirmentDate IS NULL
AND site.CompanyId = @CompanyId
AND (@ToolTypeId IS NULL OR tool.ToolTypeId = @ToolTypeId)
AND (@VendorSiteIdParameter IS NULL OR site.Id = @VendorSiteIdParameter)

AND ((@EmployeeId IS NULL 
    OR _toolPreference.ToolId IS NOT NULL
    OR _toolPreference.ToolId = tool.Id
    OR (asset.CustodianId = @EmployeeId or auser.Id is not null))
OR (_toolPreference.EmployeeToolOnly = 0 OR asset.CustodianId = @EmployeeId) 
AND
	(
		(_toolPreference.AssetTag IS NULL OR  @AssetTag = _toolPreference.AssetTag) AND
		(_toolPreference.AssetSerialNumber IS NULL OR  @SerialNumber = _toolPreference.AssetSerialNumber) AND
		(_toolPreference.AssetVendorTag IS NULL OR @VendorTag = _toolPreference.AssetVendorTag) AND
		(_toolPreference.ServiceLevelId IS NULL OR @ServiceLevelId = _toolPreference.ServiceLevelId) AND
		(_toolPreference.ClientVendorId IS NULL OR @ClientVendorId = _toolPreference.ClientVendorId) AND

		(_toolPreference.IsCalibrationCurrent = 0 OR (_toolPreference.IsCalibrationCurrent = 1 AND (tool.NextServiceDate IS NULL OR tool.NextServiceDate >= date('now')))) AND
		(_toolPreference.InPreviousOrder = 0 OR _toolPreference.InPreviousOrder = 1 AND exists(
                select 1
                from MeasurementTool AS measurementTool
                join Measurement as measurement ON measurementTool.Id = measurement.MeasurementToolId
                join ServiceOrderItem as _soi on measurement.ServiceOrderItemId = _soi.Id
                where measurementTool.ToolId = tool.Id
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
))";
            
            // The calibration check keeps tools whose NextServiceDate is NULL or not before
            // date('now'), today's UTC date; the attribute subquery checks the asset given by
            // @AssetId, on the asset itself or through its product, rather than the row's own
            // asset.
            query += $" ORDER BY asset.AssetTag";

            // @CompanyId and @EmployeeId are read from filter along with the preference values;
            // with a null filter @CompanyId is NULL, "site.CompanyId = NULL" is never true and the
            // list is empty.
            return await _uow.QueryAsync<FulfilmentToolView>(query, 
                new SqliteParameter("@ToolTypeId", toolTypeId ?? (object)System.DBNull.Value),
                new SqliteParameter("@VendorSiteIdParameter", vendorSiteId ?? (object)System.DBNull.Value),
                new SqliteParameter("@AssetId", filter?.AssetId ?? (object)System.DBNull.Value),
                new SqliteParameter("@AssetTag", filter?.AssetTag ?? (object)System.DBNull.Value),
                new SqliteParameter("@SerialNumber", filter?.SerialNumber ?? (object)System.DBNull.Value),
                new SqliteParameter("@VendorTag", filter?.VendorTag ?? (object)System.DBNull.Value),
                new SqliteParameter("@ClientVendorId", filter?.ClientVendorId ?? (object)System.DBNull.Value),
                new SqliteParameter("@ServiceLevelId", filter?.ServiceLevelId ?? (object)System.DBNull.Value),
                new SqliteParameter("@CompanyId", filter?.CompanyId ?? (object)System.DBNull.Value),
                new SqliteParameter("@EmployeeId", filter?.EmployeeId ?? (object)System.DBNull.Value));
        }
        
        public async Task<ToolsCountView> GetToolsCountViewAsync(int? toolTypeId, int? employeeId, int? companyId, int? vendorSiteId, AssetToolPreferenceFilter filter)
        {
            // previouslyUsedTools counts distinct tool ids from service items updated by
            // @EmployeeId, newest first with LIMIT 10, so it never exceeds 10. toolsGroup counts
            // the rows of GROUP BY AreaId, which is the number of areas holding at least one
            // matching tool, not the number of tools. The companyTools LEFT JOINs on ids add no
            // rows and nothing filters on them.
            var query = $@"
SELECT  
    myTools.cnt as MyToolsCount,
    companyTools.cnt as CompanyToolsCount,
    previouslyUsedTools.cnt as PreviouslyUsedToolsCount,
    toolsGroup.cnt as ToolsGroupCount
from (
    select count(*) as cnt 
    FROM Tool as tool
JOIN ToolType as toolType ON tool.ToolTypeId = toolType.Id
JOIN Asset as asset ON tool.AssetId = asset.Id
JOIN Site as site ON Asset.SiteId = site.Id
LEFT JOIN Product as product ON Asset.ProductId = product.Id
LEFT JOIN Manufacturer as manufacturer ON product.ManufacturerId = manufacturer.Id
LEFT JOIN ToolPreference AS _toolPreference ON _toolPreference.ToolId = tool.Id
LEFT JOIN AssetEmployee auser on asset.Id = auser.AssetId AND auser.EmployeeId=@EmployeeId

WHERE
asset.RetirmentDate IS NULL
AND site.CompanyId = @CompanyId
AND (@ToolTypeId IS NULL OR tool.ToolTypeId = @ToolTypeId)
AND (@VendorSiteId IS NULL OR site.Id = @VendorSiteId)

AND ((@EmployeeId IS NULL 
    OR _toolPreference.ToolId IS NOT NULL
    OR _toolPreference.ToolId = tool.Id
    OR (asset.CustodianId = @EmployeeId or auser.Id is not null))
OR (_toolPreference.EmployeeToolOnly = 0 OR asset.CustodianId = @EmployeeId) 
AND
	(
		(_toolPreference.AssetTag IS NULL OR  @AssetTag = _toolPreference.AssetTag) AND
		(_toolPreference.AssetSerialNumber IS NULL OR  @SerialNumber = _toolPreference.AssetSerialNumber) AND
		(_toolPreference.AssetVendorTag IS NULL OR @VendorTag = _toolPreference.AssetVendorTag) AND
		(_toolPreference.ServiceLevelId IS NULL OR @ServiceLevelId = _toolPreference.ServiceLevelId) AND
		(_toolPreference.ClientVendorId IS NULL OR @ClientVendorId = _toolPreference.ClientVendorId) AND

		(_toolPreference.IsCalibrationCurrent = 0 OR (_toolPreference.IsCalibrationCurrent = 1 AND (tool.NextServiceDate IS NULL OR tool.NextServiceDate >= date('now')))) AND
		(_toolPreference.InPreviousOrder = 0 OR _toolPreference.InPreviousOrder = 1 AND exists(
                select 1
                from MeasurementTool AS measurementTool
                join Measurement as measurement ON measurementTool.Id = measurement.MeasurementToolId
                join ServiceOrderItem as _soi on measurement.ServiceOrderItemId = _soi.Id
                where measurementTool.ToolId = tool.Id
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
))
) myTools 

cross join (
    select count(*) as cnt 
    FROM Tool as tool
    JOIN Asset as asset ON tool.AssetId = asset.Id
    JOIN Site as site ON Asset.SiteId = site.Id
    JOIN ToolType as toolType ON tool.ToolTypeId = toolType.Id
    LEFT JOIN Product as SProduct ON Asset.ProductId = SProduct.Id
    LEFT JOIN Product as GProduct ON SProduct.ParentGroupedProductId = GProduct.Id
    LEFT JOIN Manufacturer as manufacturer ON GProduct.ManufacturerId = manufacturer.Id
    
    WHERE
    asset.RetirmentDate IS NULL
    AND (@VendorSiteId IS NULL or site.Id = @VendorSiteId)
    AND (@ToolTypeId IS null OR tool.ToolTypeId = @ToolTypeId)
    AND site.CompanyId = @CompanyId
) companyTools

cross join (
  select count(*) as cnt FROM (select distinct tool.Id
   FROM Tool AS tool
join MeasurementTool AS mt on mt.ToolId == tool.Id
join ServiceOrderItem AS soi on soi.Id = mt.ServiceOrderItemId
join ToolType toolType on toolType.Id = tool.ToolTypeId
join Asset asset on asset.Id = tool.AssetId
join Site [site] on site.Id = asset.SiteId
join Product product on product.Id = asset.ProductId
join Manufacturer manufacturer on manufacturer.Id = product.ManufacturerId
left join ProductPart pp on pp.ProductId=product.Id and pp.CompanyId=[site].CompanyId
WHERE
soi.UpdatedById = @EmployeeId and
	([site].CompanyId = @CompanyId)
	and (@VendorSiteId IS NULL or [site].Id = @VendorSiteId)
	and (asset.RetirmentDate IS NULL)
    and (tool.ToolRole != 4) -- ScientificInstrument = 4
	and (@ToolTypeId IS NULL OR tool.ToolTypeId = @ToolTypeId)
	
order by soi.UpdatedOnUtc desc limit 10)
) previouslyUsedTools

cross join (
    select Count(*) as cnt
    FROM (
        select Count(*) as GroupCount
        FROM  Tool AS Tool
        INNER JOIN AssetArea AS AssetArea ON Tool.AssetId = AssetArea.AssetId
        INNER JOIN Asset AS Asset ON Asset.Id = Tool.AssetId
        INNER JOIN Area AS Area ON AssetArea.AreaId = Area.Id
        INNER JOIN Classification AS Classification ON Area.ClassificationId = Classification.Id
        INNER JOIN Site AS Site ON Asset.SiteId = Site.Id
        WHERE
        Asset.RetirmentDate IS NULL
        AND (@VendorSiteId IS NULL or site.Id = @VendorSiteId)
        AND Site.CompanyId = @CompanyId
        AND (@ToolTypeId IS null OR tool.ToolTypeId = @ToolTypeId)
        GROUP BY AreaId
    ) groupTool
) toolsGroup";

            // @CompanyId and @EmployeeId are read from filter; with a null filter every "CompanyId
            // = @CompanyId" test fails and all four counts come back as 0.
            return await _uow.QueryFirstAsync<ToolsCountView>(query, 
                new SqliteParameter("@ToolTypeId", toolTypeId ?? (object)System.DBNull.Value),
                new SqliteParameter("@VendorSiteId", vendorSiteId ?? (object)System.DBNull.Value),
                new SqliteParameter("@AssetId", filter?.AssetId ?? (object)System.DBNull.Value),
                new SqliteParameter("@AssetTag", filter?.AssetTag ?? (object)System.DBNull.Value),
                new SqliteParameter("@SerialNumber", filter?.SerialNumber ?? (object)System.DBNull.Value),
                new SqliteParameter("@VendorTag", filter?.VendorTag ?? (object)System.DBNull.Value),
                new SqliteParameter("@ClientVendorId", filter?.ClientVendorId ?? (object)System.DBNull.Value),
                new SqliteParameter("@ServiceLevelId", filter?.ServiceLevelId ?? (object)System.DBNull.Value),
                new SqliteParameter("@CompanyId", filter?.CompanyId ?? (object)System.DBNull.Value),
                new SqliteParameter("@EmployeeId", filter?.EmployeeId ?? (object)System.DBNull.Value));
        }

        /// <summary>
        /// Lists non-retired tools of a company whose asset is linked to the given area, narrowed
        /// by tool type and vendor site when those are given, sorted by asset tag.
        /// </summary>
        public async Task<List<FulfilmentToolView>> GetToolViewsByAreaAsync(int? toolTypeId, int areaId, int companyId, int? vendorSiteId)
        {
            // DISTINCT keeps a tool to a single row even if its asset has more than one link to
            // the same area. The manufacturer comes from the asset's product, as in the other tool
            // lists, when the asset has no AssetMaker.
            var query = @"SELECT DISTINCT 
Tool.Id as ToolId,
Tool.AssetId as AssetId,
Asset.AssetTag as AssetTag,
Asset.AssetUser as AssetUser,
Asset.SerialNumber as SerialNumber,
ToolType.ToolTypeName as ToolTypeName,
Tool.NextServiceDate as NextServiceDate,
Tool.LastServiceDate as LastServiceDate,
Tool.Name as ToolName,
Tool.Description as ToolDescription,
Site.SiteName as ToolSite,
Tool.ToolTypeId as ToolTypeId,
Asset.EquipmentId as EquipmentId,
ifnull(Asset.AssetMaker, Manufacturer.Name) as ManufacturerName

FROM Tool as tool
JOIN Asset as asset ON tool.AssetId = asset.Id
JOIN Site as site ON Asset.SiteId = site.Id
JOIN ToolType as toolType ON tool.ToolTypeId = toolType.Id
JOIN AssetArea as assetArea ON tool.AssetId = assetArea.AssetId
LEFT JOIN Product as SProduct ON Asset.ProductId = SProduct.Id
LEFT JOIN Product as GProduct ON SProduct.ParentGroupedProductId = GProduct.Id
LEFT JOIN Manufacturer as manufacturer ON SProduct.ManufacturerId = manufacturer.Id

WHERE
site.CompanyId = @CompanyId
AND assetArea.AreaId = @AreaId
AND asset.RetirmentDate Is NULL";

            // As in GetToolViewsAsync, each optional filter adds its clause and parameter only for
            // a non-null argument; the clauses must come before the ORDER BY appended below.
            SqliteParameter toolTypeIdParameter = null;
            if (toolTypeId != null)
            {
                query += $" AND tool.ToolTypeId = @ToolTypeId{System.Environment.NewLine}";
                toolTypeIdParameter = new SqliteParameter("@ToolTypeId", toolTypeId);
            }
            
            SqliteParameter vendorSiteIdParameter = null;
            if (vendorSiteId != null)
            {
                query += $" AND site.Id = @VendorSiteIdParameter{System.Environment.NewLine}";
                vendorSiteIdParameter = new SqliteParameter("@VendorSiteIdParameter", vendorSiteId);
            }

            query += $" ORDER BY asset.AssetTag";

            // Company and area are required arguments, so their parameters are always bound; the
            // optional ones may be null when their clause was not added.
            return await _uow.QueryAsync<FulfilmentToolView>(query,
                new SqliteParameter("@CompanyId", companyId), 
                new SqliteParameter("@AreaId", areaId),
                new SqliteParameter("@VendorSiteId", vendorSiteId),
                toolTypeIdParameter, vendorSiteIdParameter);
        }

        /// <summary>
        /// Returns one row per area holding at least one non-retired company tool, with the tool
        /// count, area id, area name and classification name. Because every join is inner, areas
        /// without matching tools are absent, and a tool whose asset sits in several areas counts
        /// in each. AreaName and ClassificationName are bare columns, which SQLite allows; each
        /// group holds one area, so they have one value per row.
        /// </summary>
        public async Task<List<FulfilmentToolGroupView>> GetToolGroupViewsAsync(int companyId, int? toolTypeId, int? vendorSiteId)
        {
            var query = $@"SELECT 
COUNT(Tool.Id) as ToolsCount,
Classification.ClassificationName AS ClassificationName, 
Area.Id AS AreaId,    
Area.AreaName AS GroupName 

FROM  Tool AS Tool
INNER JOIN AssetArea AS AssetArea ON Tool.AssetId = AssetArea.AssetId
INNER JOIN Asset AS Asset ON Asset.Id = Tool.AssetId
INNER JOIN Area AS Area ON AssetArea.AreaId = Area.Id
INNER JOIN Classification AS Classification ON Area.ClassificationId = Classification.Id
INNER JOIN Site AS Site ON Asset.SiteId = Site.Id

WHERE
Asset.RetirmentDate IS NULL
AND Site.CompanyId = @CompanyId
AND (@ToolTypeId IS NULL OR Tool.ToolTypeId = @ToolTypeId)
AND (@VendorSiteIdParameter IS NULL OR site.Id = @VendorSiteIdParameter)
GROUP BY AreaId";

            // A null toolTypeId or vendorSiteId is sent as DBNull, which makes its "IS NULL OR"
            // test pass every row.
            return await _uow.QueryAsync<FulfilmentToolGroupView>(query,
                new SqliteParameter("@CompanyId", companyId),
                new SqliteParameter("@ToolTypeId", toolTypeId ?? (object)System.DBNull.Value),
                new SqliteParameter("@VendorSiteIdParameter", vendorSiteId ?? (object)System.DBNull.Value));
        }

        /// <summary>
        /// Lists up to 10 tools used on service order items last updated by the employee, newest
        /// UpdatedOnUtc first, skipping retired assets and items with no update time. Inner joins
        /// on Product and Manufacturer leave out assets without them.
        /// </summary>
        public async Task<List<FulfilmentToolView>> GetPreviouslyUsedToolViews(int? toolTypeId, int employeeId,
            int companyId,
            int? vendorSiteId)
        {
            // ToolName takes the first non-null of the tool name, the asset name, the product part
            // display name for the site's company and the product name, so a tool and asset with
            // no names but a part display name show that name. ToolDescription falls back from the
            // tool to the asset. DISTINCT applies to the selected columns, so repeated uses of one
            // tool collapse into one row before LIMIT 10.
            var query = $@" select distinct 
	tool.Id ToolId,
    tool.ToolTypeId
	, tool.AssetId
	, asset.AssetTag
	, asset.AssetUser
	, asset.SerialNumber
	, asset.EquipmentId
	, IfNull(asset.AssetMaker, manufacturer.Name) ManufacturerName
	, toolType.ToolTypeName
	, tool.NextServiceDate
	, tool.LastServiceDate
	, IfNull(tool.Name, IfNull(asset.AssetName, IfNull(pp.DisplayName, product.Name))) ToolName
	, IfNull(tool.Description, asset.AssetDescription) ToolDescription
	, site.SiteName ToolSite
               
   FROM Tool AS tool
join MeasurementTool AS mt on mt.ToolId == tool.Id
join ServiceOrderItem AS soi on soi.Id = mt.ServiceOrderItemId
join ToolType toolType on toolType.Id = tool.ToolTypeId
join Asset asset on asset.Id = tool.AssetId
join Site [site] on site.Id = asset.SiteId
join Product product on product.Id = asset.ProductId
join Manufacturer manufacturer on manufacturer.Id = product.ManufacturerId
left join ProductPart pp on pp.ProductId=product.Id and pp.CompanyId=[site].CompanyId

WHERE
soi.UpdatedById = @EmployeeId 
and ([site].CompanyId = @CompanyId)
and (@VendorSiteId IS NULL or [site].Id = @VendorSiteId)
	and (asset.RetirmentDate IS NULL)
    and (tool.ToolRole != 4) -- ScientificInstrument = 4
	and (@ToolTypeId IS NULL OR tool.ToolTypeId = @ToolTypeId)
and soi.UpdatedOnUtc is not null
order by soi.UpdatedOnUtc desc limit 10
";


            // employeeId and companyId are bound as given; toolTypeId and vendorSiteId go as
            // DBNull when absent so their filters pass every row.
            return await _uow.QueryAsync<FulfilmentToolView>(query, 
                new SqliteParameter("@EmployeeId", employeeId),
                new SqliteParameter("@ToolTypeId", toolTypeId ?? (object)System.DBNull.Value),
                new SqliteParameter("@VendorSiteId", vendorSiteId ?? (object)System.DBNull.Value),
                new SqliteParameter("@CompanyId", companyId));

        }
    }
}
