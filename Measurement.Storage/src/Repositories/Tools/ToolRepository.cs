/*
 * Reads tool data for measurement work, mostly through the EF Core query source from the base
 * repository, and in one case through raw SQL sent by the unit of work. Most methods filter Tool
 * rows by id, asset, company, custodian or tool type, then project only the columns they need into
 * small views or single values. A single-tool lookup and one list overload share a private query
 * builder that limits tools to a company or an optional client company. The unit of work is kept
 * next to the context: one method reaches this repository again through it, and another runs SQL
 * with it instead of LINQ.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Tools.Filters;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Models.Tools;
using Microsoft.EntityFrameworkCore;

namespace Measurement.Storage.Repositories.Tools;

public partial class ToolRepository : BaseMeasurementRepository<Tool>, IToolRepository
{
    /// <summary>
    /// Used for the raw SQL asset search and for the tool type lookup, which goes through the unit
    /// of work's own ToolRepository.
    /// </summary>
    private readonly IMeasurementUnitOfWork _uow;

    public ToolRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
    {
        _uow = uow;
    }

    /// <summary>
    /// An unknown id gives false from FirstOrDefaultAsync, the same answer as a tool that does not
    /// prevent manual data entry.
    /// </summary>
    public async Task<bool> IsToolRequiredSecurityVerificationAsync(int toolId)
    {
        return await Source
            .Where(item => item.Id == toolId)
            .Select(item => item.IsPreventManualDataEntry)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Ids that match no tool are ignored, so an empty or wholly unknown array yields true.
    /// Example: tools 1 and 2 both sit at sites of company 5 and vendorCompanyId is 5, so AnyAsync
    /// finds no mismatch and the method returns true.
    /// </summary>
    public async Task<bool> IsVendorToolsValidAsync(int[] toolIds, int vendorCompanyId)
    {
        return !await Source
            .Where(item => toolIds.Contains(item.Id))
            .AnyAsync(item => item.Asset.Site.CompanyId != vendorCompanyId);
    }

    public async Task<List<SecurityVerificationView>> GetSecurityVerificationViewsAsync(IEnumerable<int> toolIds)
    {
        // The anonymous projection runs in the database and fetches only two columns. The mapping
        // to SecurityVerificationView happens in memory after ToListAsync. Unknown ids are simply
        // absent from the result.
        return (await Source.Where(item => toolIds.Contains(item.Id))
                .Select(item => new
                {
                    item.Id,
                    item.IsPreventManualDataEntry,
                })
                .ToListAsync())
            .Select(item => new SecurityVerificationView
            {
                ToolId = item.Id,
                RequiredSecurityVerification = item.IsPreventManualDataEntry,
            })
            .ToList();
    }

    public async Task<MeasurementToolView> GetMeasurementToolViewAsync(int toolIds, int companyId,
        int? clientCompanyId = null)
    {
        // The single id is wrapped in a one-element array. The result is null when the tool does
        // not exist or its site belongs to neither company.
        return await GetMeasurementToolViews(new[] { toolIds }, companyId, clientCompanyId).FirstOrDefaultAsync();
    }

    public async Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(
        MeasurementToolViewsSearchFilter filter)
    {
        // Only tools at sites of the filter's company are considered.
        var assets = Source.Where(item => item.Asset.Site.CompanyId == filter.CompanyId);

        // Blank identifiers are filtered out first so they cannot match blank asset columns. A
        // tool that matches more than one list, such as by both serial number and asset tag, is
        // returned once. The lists go to the database as parameters of an IN, not as a join.
        var serialNumbers = filter.SerialNumbers.Where(item => item.IsNotNullOrWhiteSpace()).ToList();
        var assetTags = filter.AssetTags.Where(item => item.IsNotNullOrWhiteSpace()).ToList();
        var equipmentIds = filter.EquipmentIds.Where(item => item.IsNotNullOrWhiteSpace()).ToList();
        // The field mapping and its fallback chains repeat those in GetMeasurementToolViews, so a
        // change to one has to be made to the other. For example, Manufacturer uses the asset's
        // maker text first and the product manufacturer's name only when that text is null.
        var views = assets
            .Where(tool => serialNumbers.Contains(tool.Asset.SerialNumber) || assetTags.Contains(tool.Asset.AssetTag) || equipmentIds.Contains(tool.Asset.EquipmentId))
            .Select(tool => new { tool })
            .Select(item => new MeasurementToolView
            {
                ToolId = item.tool.Id,
                Manufacturer = item.tool.Asset.AssetMaker ?? item.tool.Asset.Product.Manufacturer.Name,
                ManufacturerPartNumber = item.tool.Asset.Product.ManufacturerPartNumber,
                SerialNumber = item.tool.Asset.SerialNumber,
                ToolTypeName = item.tool.ToolType.ToolTypeName,
                NextServiceDate = item.tool.NextServiceDate,
                ToolName = item.tool.Name ?? item.tool.Asset.AssetDescription ?? item.tool.Asset.Product.Name,
                ToolDescription = item.tool.Description ?? item.tool.Asset.AssetName ??
                                  item.tool.Asset.Product.ParentProduct.Name,
                CalibratedBy = item.tool.CalibratedBy,
                LastServiceDate = item.tool.LastServiceDate,
                CertificateNumber = item.tool.CertificateNumber,
                AssetUser = item.tool.Asset.AssetUser,
                AssetTag = item.tool.Asset.AssetTag,
            });
        return await views.ToListAsync();
    }

    public async Task<List<MeasurementToolView>> GetMeasurementToolViewsAsync(int[] toolIds, int companyId)
    {
        return await GetMeasurementToolViews(toolIds, companyId).ToListAsync();
    }

    /// <summary>
    /// The given tools whose asset site belongs to the company, or to the client company when
    /// one is given.
    /// </summary>
    private IQueryable<MeasurementToolView> GetMeasurementToolViews(int[] toolIds, int companyId, int? clientCompanyId = null)
    {
        // The query is returned unexecuted, so each caller chooses between FirstOrDefaultAsync and
        // ToListAsync.
        return Source
            .Where(item => toolIds.Contains(item.Id))
            .Where(item => item.Asset.Site.CompanyId == companyId || item.Asset.Site.CompanyId == clientCompanyId)
            .Select(tool => new MeasurementToolView
            {
                ToolId = tool.Id,
                Manufacturer = tool.Asset.AssetMaker ?? tool.Asset.Product.Manufacturer.Name,
                ManufacturerPartNumber = tool.Asset.Product.ManufacturerPartNumber,
                SerialNumber = tool.Asset.SerialNumber,
                ToolTypeName = tool.ToolType.ToolTypeName,
                NextServiceDate = tool.NextServiceDate,
                ToolName = tool.Name ?? tool.Asset.AssetDescription ?? tool.Asset.Product.Name,
                ToolDescription = tool.Description ?? tool.Asset.AssetName ?? tool.Asset.Product.ParentProduct.Name,
                CalibratedBy = tool.CalibratedBy,
                LastServiceDate = tool.LastServiceDate,
                CertificateNumber = tool.CertificateNumber,
                AssetUser = tool.Asset.AssetUser,
                AssetTag = tool.Asset.AssetTag,
            });
    }

    /// <summary>
    /// A tool id comes back only when exactly one tool of the type is in the employee's custody.
    /// Two matching tools give a count of 2 and so null, as does zero. The count and the id fetch
    /// are two separate round trips.
    /// </summary>
    public async Task<int?> GetSpecificationToolIdSingleOrDefaultAsync(int toolTypeId, int employeeId)
    {
        var query = Source
            .Where(item => item.ToolTypeId == toolTypeId && item.Asset.CustodianId == employeeId);

        return (await query.CountAsync()) != 1
            ? null
            : await query.Select(item => item.Id).FirstAsync();
    }

    /// <summary>
    /// FirstAsync throws when no tool has this id, unlike the FirstOrDefault lookups elsewhere in
    /// this class.
    /// </summary>
    public async Task<int> GetToolTypeIdAsync(int toolId)
    {
        return await _uow.ToolRepository.GetEntityAsSource(toolId)
            .Select(item => item.ToolTypeId)
            .FirstAsync();
    }

    /// <summary>
    /// The anonymous wrapper makes a missing row give null rather than 0. With no tool type, any
    /// tool on the asset matches. The query has no ordering, so which of several tools is returned
    /// is not fixed.
    /// </summary>
    public async Task<int?> GetToolIdAsync(int assetId, int? toolTypeId)
    {
        var query = Source.Where(item => item.AssetId == assetId);

        if (toolTypeId.HasValue)
            query = query.Where(item => item.ToolTypeId == toolTypeId);

        return (await query.Select(item => new { item.Id })
            .FirstOrDefaultAsync())
            ?.Id;
    }

    public Task<List<int>> GetAssetIdsAsync(int companyId, string serialNumber, string trimmedSerialNumber, string assetTag,
        string trimmedAssetTag, string equipmentId, string trimmedEquipmentId)
    {
        // Returns distinct ids of live assets (not deleted, no retirement date) that carry a tool
        // at one of the company's sites and whose serial number, asset tag or equipment id
        // matches. The comparison lowercases both sides, so it ignores case. Any % or _ in the
        // input acts as a LIKE wildcard.
        var query = @"
SELECT distinct asset.Id
FROM Tool AS tool
INNER JOIN Asset AS asset ON tool.AssetId = asset.Id
INNER JOIN Site AS site ON asset.SiteId = site.Id
WHERE 
site.CompanyId = @CompanyId AND
asset.IsDeleted <> 1 AND
asset.RetirmentDate IS NULL AND 
(lower(asset.SerialNumber) like @SerialNumber OR
lower(asset.AssetTag) like @AssetTag OR
lower(asset.EquipmentId) like @EquipmentId)";

        // The parameter names match the @ names in the SQL. Example: serial "AB-12" is sent as
        // "ab-12" and matches a stored "AB-12". A null argument becomes an empty string, which
        // LIKE matches only against empty column values.
        return _uow.QueryAsync<int>(query, new
        {
            CompanyId = companyId,
            SerialNumber = serialNumber?.ToLower() ?? string.Empty,
            AssetTag = assetTag?.ToLower() ?? string.Empty,
            EquipmentId = equipmentId?.ToLower() ?? string.Empty
        });
    }

    public Task<ToolApplicationMode> GetToolApplicationModeAsync(int toolId)
    {
        // An unknown id yields the enum's default value, which cannot be told apart from a tool
        // that actually has that mode.
        return Source
            .Where(item => item.Id == toolId)
            .Select(item => item.ToolApplicationMode)
            .FirstOrDefaultAsync();
    }
}
