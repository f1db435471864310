/*
 * Builds an order summary report, with barcode support passed to the renderer, from the first RDLC
 * template for a definition and order. As with the detail report, the template's declared datasets
 * decide what is fetched, and undeclared ones reach the renderer empty. Some fetches feed later
 * ones: the order supplies the vendor company id for certifications, and the loaded items supply
 * asset ids and item ids. A null or empty result raises a BusinessException; otherwise the file is
 * saved under "ServiceOrder" keyed by order id.
 */
namespace Sydabex.Mobile.Reporting.Service.Reports;

using Core.Exceptions;
using Core.Interfaces;
using Core.Reports;
using Core.Utils;
using Domain.Models.Reports;
using Interfaces;
using Report.Datasets;
using Report.Extensions;
using Report.Reports;
using Report.Utils;
using Services.Interface;
using SimpleInjector;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal sealed class OrderSummaryFacade : BaseReportFacade, IOrderSummaryFacade
{
    private readonly IOrderService _orderService;
    private readonly IAttributeService _attributeService;
    private readonly ISydabexBarcode _sydabexBarcode;
    private readonly IReportService _reportService;
    private readonly IReportNameService _reportNameService;

    public OrderSummaryFacade(IOrderService orderService, IReportService reportService, IAttributeService attributeService, 
        ISydabexBarcode sydabexBarcode, IReportNameService reportNameService, ISydabexFileSystem fileSystem) : base(fileSystem)
    {
        _orderService = orderService;
        _reportService = reportService;
        _attributeService = attributeService;
        _sydabexBarcode = sydabexBarcode;
        _reportNameService = reportNameService;
    }

    public async Task GenerateReportByOrderAsync(int reportDefinitionId, int serviceOrderId)
    {
        var report = await GenerateReportAsync(reportDefinitionId, serviceOrderId);
        // An empty render throws before the definition is loaded or a file name is composed.
        if (report == null || report.Length == 0)
        {
            throw new BusinessException("Report was not generated because rdl template was not configured correctly");
        }
        var reportDefinition = await _reportService.GetReportDefinitionAsync(reportDefinitionId);
        var (fileName, _, _) = await _reportNameService.ComposeOrderReportFileNameAsync(reportDefinitionId, serviceOrderId);
        await SaveReportAsync("ServiceOrder", report, serviceOrderId, fileName, reportDefinition);
    }
        
    private async Task<byte[]> GenerateReportAsync(int reportDefinitionId, int serviceOrderId)
    {
        // These defaults give the renderer a value for every dataset the template leaves out.
        var order = new ServiceOrderReport();
        var documents = new List<DocumentReport>();
        var orderTasks = new List<ServiceOrderTaskReport>();
        var orderCharges = new List<ServiceOrderChargeReport>();
        var orderItems = new List<ServiceOrderItemReport>();
        var attributes = new List<AssetAttributeReport>();
        var serviceOrderAssignees = new List<ServiceOrderAssigneeReport>();
        var certifications = new List<CompanyCertificationReport>();
        var orderItemFields = new List<ServiceOrderItemFieldReport>();
        var reportVariables = new Dictionary<string, string>();
        var serviceOrderItemTasks = new List<ServiceOrderItemTaskReport>();
                
        var rdlcTemplate = await _reportService.GetFirstRdlcTemplateAsync(reportDefinitionId, serviceOrderId);
        
        // Get available datasets for module
        var xmlDocument = rdlcTemplate.CreateXmlDocument();
        var datasets = ServiceReportUtil.GetConfiguredDatasets(xmlDocument);
        if (datasets.IsConfigured("SydabexDocument"))
        {
            documents = new List<DocumentReport>();
        }
        if (datasets.IsConfiguredOld("SydabexServiceOrder"))
        {
            order = await _orderService.GetServiceOrderSummaryReportAsync(serviceOrderId);
            reportVariables = await _reportService.GetReportVariableValuesAsync(reportDefinitionId);
        }
        if (datasets.IsConfiguredOld("SydabexServiceOrderTask"))
        {
            orderTasks = await _orderService.GetServiceOrderTasksAsync(serviceOrderId);
        }
        if (datasets.IsConfigured("SydabexCompanyCertification"))
        {
            // Reads the vendor company id from the order loaded above, so this check must stay
            // after the order fetch. Without the order dataset, order is still the default object
            // built at the top.
            certifications = await _orderService.GetCompanyCertificationReportsAsync(order.VendorCompanyId);
        }
        if (datasets.IsConfigured("SydabexServiceOrderCharge"))
        {
            orderCharges = await _orderService.GetServiceOrderChargesAsync(serviceOrderId);
        }
        if (datasets.IsConfiguredOld("SydabexServiceOrderItem"))
        {
            orderItems = await _orderService.GetServiceOrderItemReportsByOrderAsync(serviceOrderId);
        }
        // Asset ids are taken from the items fetched just above; with no item dataset the array is
        // empty.
        var assetIds = orderItems.Select(item => item.AssetId).ToArray();
        if (datasets.IsConfigured("SydabexAssetAttribute"))
        {
            attributes = await _attributeService.GetAssetAttributesAsync(assetIds);
        }
        if (datasets.IsConfigured("SydabexServiceOrderAssignee"))
        {
            serviceOrderAssignees = await _orderService.GetServiceOrderAssigneesAsync(serviceOrderId);
        }
        if (datasets.IsConfigured("SydabexServiceOrderItemTask"))
        {
            // Item tasks are looked up by the order item ids of the loaded items rather than by
            // the order id, so they too depend on the item fetch.
            serviceOrderItemTasks = await _orderService.GetServiceOrderItemTaskReportsAsync(orderItems.Select(item => item.OrderItemId).ToArray());
        }
        if (datasets.IsConfigured("SydabexServiceOrderItemField"))
        {
            // Item fields, by contrast, are fetched by order id and do not depend on the loaded
            // items.
            orderItemFields = await _orderService.GetServiceOrderItemFieldsByOrderAsync(serviceOrderId);
        }

        // The renderer gets the barcode service through its constructor and receives the template
        // and the variable values as arguments.
        var report = new OrderSummaryReport(_sydabexBarcode);
        return await report.GenerateReport(order, documents, orderCharges, orderItems, orderTasks, 
            serviceOrderItemTasks, attributes, serviceOrderAssignees, certifications, orderItemFields, rdlcTemplate,
            reportVariables);
    }
}
