/*
 * Gathers report definitions and page setups through the unit of work's repositories. Most methods
 * take the company id from the injected context and pass it, with their arguments, to a single
 * repository call. GetOrderReportsAsync merges two sources for a service order, the definitions
 * tied to its master template and those tied to its items' levels, and then drops repeated names.
 * GetGenerateReportViewAsync projects one definition and its variants into the shape used to
 * generate a report.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Logic;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Specifications.ServiceOrders;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.Reports;
using Sydabex.Services.Services.Parameters.Interfaces;
using Sydabex.Services.Services.Reports.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Reports;

#nullable enable

internal sealed class ReportDefinitionService : IReportDefinitionService
{
    private readonly ISydabexContext _sydabexContext;
    private readonly IUnitOfWork _uow;

    public ReportDefinitionService(ISydabexContext sydabexContext, 
                                   IUnitOfWork uow)
    {
        _sydabexContext = sydabexContext;
        _uow = uow;       
    }

    public async Task<(int? pageSetupId, int? socStyleTypeId)> GetReportDefinitionPageSetupAsync(int reportDefinitionId)
    {
        return await _uow.ReportDefinitionRepository.GetReportDefinitionPageSetupAsync(reportDefinitionId);
    }

    /// <summary>
    /// Because reportTypes is a params array, callers may list any number of types; the level ids
    /// and the types are passed on unchanged.
    /// </summary>
    public async Task<List<ReportDefinitionView>> GetReportDefinitionViewsAsync(int[] serviceLevelId, params ReportType[] reportTypes)
    {
        int companyId = _sydabexContext.CompanyId;

        return await _uow.ReportDefinitionRepository.GetReportDefinitionViewsAsync(companyId, serviceLevelId, reportTypes);
    }

    public async Task<List<ServiceOrderItemReportsView>> GetServiceOrderItemReportsViewsAsync(int serviceLevelId, ReportType[] reportTypes)
    {
        int companyId = _sydabexContext.CompanyId;

        return await _uow.ReportPreferenceRepository.GetServiceOrderItemReportsViewsAsync(companyId, serviceLevelId, reportTypes);
    }

    /// <summary>
    /// Both lookups share the same company, client company and order report type set, so their
    /// results can be merged directly.
    /// </summary>
    public async Task<List<ReportDefinitionView>> GetOrderReportsAsync(int serviceOrderId)
    {
        var spec = new ServiceOrderSpecification(serviceOrderId);

        int companyId = _sydabexContext.CompanyId;       
        int clientCompanyId = await _uow.ClientVendorRepository.GetClientCompanyIdByServiceOrderAsync(serviceOrderId);
        var orderReportTypes = ReportTypeExtension.OrderReportTypes();

        var views = new List<ReportDefinitionView>();

        // An order with no master template skips this query and gets only the definitions found
        // through its item levels.
        int? masterTemplateId = await _uow.ServiceOrderRepository.GetMasterTemplateIdAsync(spec);

        if (masterTemplateId.HasValue)
        {
            views.AddRange(await _uow.ReportDefinitionRepository.GetReportDefinitionsAsync(companyId, masterTemplateId.Value, clientCompanyId, orderReportTypes));
        }

        int[] serviceLevelIds = await _uow.ServiceOrderItemRepository.GetServiceOrderItemLevelIdsAsync(serviceOrderId);

        // The query runs only when the items have levels; an order with neither a template nor
        // levels returns an empty list.
        if (serviceLevelIds.Any())
        {
            views.AddRange(await _uow.ReportDefinitionRepository.GetReportDefinitionsAsync(companyId, serviceLevelIds, clientCompanyId, orderReportTypes));
        }

        // DistinctBy keeps the first view for each name, so a template definition takes precedence
        // over a level definition with the same name; for example, two "Invoice" rows, one from
        // each source, leave only the template row.
        return views.DistinctBy(item => item.ReportDefinitionName).ToList();        
    }

    /// <summary>
    /// The projection runs inside the query, so only the listed fields and the variants' fields are
    /// read; the result is null when no definition has this id.
    /// </summary>
    public Task<GenerateReportView> GetGenerateReportViewAsync(int reportDefinitionId)
    {
        return _uow.ReportDefinitionRepository.Source.Where(item => item.Id == reportDefinitionId)
                                                     .Select(item => new GenerateReportView()
                                                     {
                                                         Id = item.Id,
                                                         ReportVisibility = item.ReportVisibility,
                                                         ReportType = item.ReportType,
                                                         ExportFormat = item.ExportFormat,
                                                         ReportName = item.ReportName,
                                                         ReportVariants = item.ReportVariants.Select(variant => new GenerateReportVariantView()
                                                         {
                                                             ClientVendorId = variant.ClientVendorId,
                                                             Condition = variant.Condition,
                                                             RdlcTemplate = variant.RdlcTemplate,
                                                         }).ToList()
                                                     })
                                                     .FirstOrDefaultAsync();
    }
}
