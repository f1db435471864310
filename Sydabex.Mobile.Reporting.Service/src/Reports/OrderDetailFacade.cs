/*
 * Builds an order detail report from the service order's RDLC template. The first template for the
 * definition and order is parsed as XML to learn which datasets it declares, and only those
 * datasets are fetched. Every other dataset is passed to the renderer as an empty collection or a
 * default object. The rendered bytes are checked, the definition is loaded for the file name, and
 * the file is saved under the "ServiceOrder" container keyed by order id.
 */
namespace Sydabex.Mobile.Reporting.Service.Reports;

using Core.Exceptions;
using Core.Interfaces;
using Core.Reports;
using Core.Lib.Enums;
using Core.Utils;
using Interfaces;
using Report.Datasets;
using Report.Extensions;
using Report.Reports;
using Report.Utils;
using Services.Interface;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal sealed class OrderDetailFacade : BaseReportFacade, IOrderDetailFacade
{
    private readonly IOrderService _orderService;
    private readonly IReportService _reportService;
    private readonly IAttributeService _attributeService;
    private readonly IMeasurementService _measurementService;
    private readonly IReportNameService _reportNameService;

    public OrderDetailFacade(IOrderService orderService, IReportService reportService, IMeasurementService measurementService,
        IAttributeService attributeService, IReportNameService reportNameService, ISydabexFileSystem fileSystem) : base(fileSystem)
    {
        _orderService = orderService;
        _reportService = reportService;
        _measurementService = measurementService;
        _attributeService = attributeService;
        _reportNameService = reportNameService;
    }

    public async Task GenerateReportByOrderAsync(int reportDefinitionId, int serviceOrderId)
    {
        var report = await GenerateReportAsync(reportDefinitionId, serviceOrderId);
        // Rendering happens before the definition is loaded here, so a failed render throws
        // without loading the definition or composing a name.
        if (report == null || report.Length == 0)
        {
            throw new BusinessException("Report was not generated because rdl template was not configured correctly");
        }
        
        var reportDefinition = await _reportService.GetReportDefinitionAsync(reportDefinitionId);
        var (fileName, _, _) = await _reportNameService.ComposeOrderReportFileNameAsync(reportDefinition.Id, serviceOrderId);
        await SaveReportAsync("ServiceOrder", report, serviceOrderId, fileName, reportDefinition);
    }
    
    private async Task<byte[]> GenerateReportAsync(int reportDefinitionId, int serviceOrderId )
    {
        // Every dataset starts out empty or default so the renderer receives a value for each one,
        // even when the template does not declare it.
        var order = new ServiceOrderReport();
        var documents = new List<DocumentReport>();
        var orderTasks = new List<ServiceOrderTaskReport>();
        var orderCharges = new List<ServiceOrderChargeReport>();
        var orderItems = new List<ServiceOrderItemReport>();
        var refStandards = new List<ReferenceStandardReport>();
        var allMeasurements = new List<MeasurementAllReport>();
        var assetAttributes = new List<AssetAttributeReport>();
        var toolAttributes = new List<ToolAttributeReport>();
        var certifications = new List<CompanyCertificationReport>();
        var reportVariables = new Dictionary<string, string>();
        var asFoundMeasurements = new List<MeasurementReport>();
        var asLeftMeasurements = new List<MeasurementReport>();
        var assignees = new List<ServiceOrderAssigneeReport>();
        var orderNotes = new List<ServiceOrderNoteReport>();
                
        var rdlcTemplate = await _reportService.GetFirstRdlcTemplateAsync(reportDefinitionId, serviceOrderId);
        
        // Get available datasets for module
        var xmlDocument = rdlcTemplate.CreateXmlDocument();
        // The dataset set read from the template decides every fetch below. IsConfigured and
        // IsConfiguredOld are both checks against it, applied per dataset name exactly as written.
        var datasets = ServiceReportUtil.GetConfiguredDatasets(xmlDocument);
        if (datasets.IsConfigured("SydabexDocument"))
        {
            documents = new List<DocumentReport>();
        }
        if (datasets.IsConfiguredOld("SydabexServiceOrder"))
        {
            // Report variable values are loaded only together with the order dataset, so a
            // template without it gets an empty variable dictionary.
            order = await _orderService.GetServiceOrderSummaryReportAsync(serviceOrderId);
            reportVariables = await _reportService.GetReportVariableValuesAsync(reportDefinitionId);
        }
        if (datasets.IsConfiguredOld("SydabexServiceOrderTask"))
        {
            orderTasks = await _orderService.GetServiceOrderTasksAsync(serviceOrderId);
        }
        if (datasets.IsConfigured("SydabexServiceOrderCharge"))
        {
            orderCharges = await _orderService.GetServiceOrderChargesAsync(serviceOrderId);
        }
        if (datasets.IsConfiguredOld("SydabexServiceOrderItem"))
        {
            orderItems = await _orderService.GetServiceOrderItemReportsByOrderAsync(serviceOrderId);
        }
        // Asset ids come from the loaded items, so this step must follow the item fetch. If the
        // item dataset is absent, the id array is empty.
        var assetIds = orderItems.Select(item => item.AssetId).ToArray();
        if (datasets.IsConfigured("SydabexAssetAttribute"))
        {
            assetAttributes = await _attributeService.GetAssetAttributesAsync(assetIds);
        }
        if (datasets.IsConfiguredOld("SydabexReferenceStandard"))
        {
            refStandards = await _measurementService.GetReferenceStandardsByOrderAsync(serviceOrderId);
        }
        // Only reference standards that carry a tool id contribute; for example, tool ids 5, null
        // and 7 yield [5, 7]. This step depends on the reference standards fetched just above.
        var toolIds = refStandards.Where(item => item.ToolId.HasValue).Select(item => item.ToolId!.Value).ToArray();
        if (datasets.IsConfigured("SydabexToolAttribute"))
        {
            toolAttributes = await _attributeService.GetToolAttributesAsync(toolIds);
        }
        var mFieldsReport = new List<MeasurementFieldReport>();
        if (datasets.IsConfigured("SydabexMeasurementField"))
        {
            mFieldsReport = await _measurementService.GetMeasurementFieldsByOrderAsync(serviceOrderId);
        }
        // One call fills all three measurement lists through tuple deconstruction whenever any of
        // the three result datasets is declared, so declaring only one still loads all three.
        if (datasets.IsConfiguredOld("SydabexResultAsFound") || datasets.IsConfiguredOld("SydabexResultAsLeft")
            || datasets.IsConfiguredOld("SydabexResultAll"))
        {
            (asFoundMeasurements, asLeftMeasurements, allMeasurements) =
                await _measurementService.GetMeasurementReportsByOrderAsync(serviceOrderId);
        }

        var report = new OrderDetailReport();
        // The template itself is passed along with ReportResourceType.Custom and the variable
        // dictionary.
        return await report.GenerateReport(order, documents, orderCharges, orderItems, orderTasks, 
            asFoundMeasurements, asLeftMeasurements, allMeasurements, refStandards, assetAttributes,
            toolAttributes, mFieldsReport, certifications, assignees, orderNotes, rdlcTemplate, 
            ReportResourceType.Custom, reportVariables);
    }
}
