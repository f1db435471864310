/*
 * Builds asset-detail reports for service order items from RDLC templates and saves the rendered
 * files. Both public methods load the per-item templates and the report definition, then call
 * GenerateReportsAsync. That method reads which dataset names the templates use, loads only the
 * data those names need, in bulk for all items, and renders one report per item by filtering each
 * bulk list down to that item. The by-order path merges the item reports into one PDF saved
 * against the order, and the by-item path saves a single item's report. One ServiceOrderReport
 * instance is shared across all item renders, so its display flags are reset or recomputed before
 * each one.
 */
using Sydabex.Core.Exceptions;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Reports;
using Sydabex.Core.Shared.Reports.Extensions;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Sydabex.Mobile.Reporting.Service.Reports.Interfaces;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using Sydabex.Report;
using Sydabex.Report.Datasets;
using Sydabex.Report.Extensions;
using Sydabex.Report.Reports;
using Sydabex.Report.Utils;
using Sydabex.Services.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Reports
{
    /// <summary>
    /// The file system passed to the constructor goes only to the base class. All other
    /// dependencies are kept in read-only fields, and every per-call value lives in locals, so one
    /// instance can serve several calls.
    /// </summary>
    internal sealed class AssetDetailFacade : BaseReportFacade, IAssetDetailFacade
    {
        private readonly IOrderService _orderService;
        private readonly IAttributeService _attributeService;
        private readonly IReportService _reportService;
        private readonly IMeasurementService _measurementService;
        private readonly IPdfGenerator _pdfGenerator;
        private readonly IReportNameService _reportNameService;

        public AssetDetailFacade(IOrderService orderService,
                                 IReportService reportService,
                                 IMeasurementService measurementService,
                                 IAttributeService attributeService,
                                 IPdfGenerator pdfGenerator,
                                 IReportNameService reportNameService,
                                 ISydabexFileSystem fileSystem) : base(fileSystem)
        {
            _orderService = orderService;
            _reportService = reportService;
            _measurementService = measurementService;
            _attributeService = attributeService;
            _pdfGenerator = pdfGenerator;
            _reportNameService = reportNameService;
        }

        /// <summary>
        /// Renders every requested item with one report definition and merges them into a single
        /// PDF, which is saved with the order id and a name composed for the order.
        /// </summary>
        public async Task GenerateReportsByOrderAsync(int serviceOrderId, int[] serviceOrderItemIds, int reportDefinitionId)
        {
            // OrderBy builds a new sorted array, so the caller's array is left as it was. Reports
            // later follow the order in which the template views come back, and that order becomes
            // the page order of the merged PDF.
            var serviceOrderItemTemplates = await _reportService.GetServiceOrderItemReportViewsByItemsAsync(reportDefinitionId, serviceOrderItemIds.OrderBy(id => id).ToArray());

            var reportDefinition = await _reportService.GetReportDefinitionAsync(reportDefinitionId);

            var reports = await GenerateReportsAsync(reportDefinition, serviceOrderId, serviceOrderItemTemplates);

            // An empty report list passes this check, so with no templates found an empty list
            // reaches the PDF renderer. A single null or zero-length item report stops the whole
            // order before anything is rendered or saved.
            if (reports.Any(item => item.Report == null || item.Report.Length == 0))
            {
                throw new BusinessException("Report was not generated because rdl template was not configured correctly");
            }

            // Each item's bytes are passed in list order, for example item 12 before item 15 if
            // the templates came back sorted.
            var bytes = await _pdfGenerator.RenderListToPdf(reports.Select(item => item.Report).ToList());

            // The name service returns a three-part tuple, and only the file name is used here.
            var (fileName, _, _) = await _reportNameService.ComposeOrderReportFileNameAsync(reportDefinition.Id, serviceOrderId);

            // The merged bytes are saved under the "ServiceOrder" key, using the order id rather
            // than any item id.
            await SaveReportAsync("ServiceOrder", bytes, id: serviceOrderId, fileName, reportDefinition);
        }

        /// <summary>
        /// Renders one item and saves its report under the item id, with a file name composed from
        /// the item's variable view.
        /// </summary>
        public async Task GenerateReportsByItemAsync(int serviceOrderId, int serviceOrderItemId, int reportDefinitionId)
        {
            // The single id is wrapped in an array so that the same bulk lookup used by the
            // by-order path can serve one item.
            var serviceOrderItemTemplates = await _reportService.GetServiceOrderItemReportViewsByItemsAsync(reportDefinitionId, new int[] { serviceOrderItemId });

            var reportDefinition = await _reportService.GetReportDefinitionAsync(reportDefinitionId);

            var reports = await GenerateReportsAsync(reportDefinition, serviceOrderId, serviceOrderItemTemplates);
            // This path also rejects an empty list, because reports[0] is read below.
            // GenerateReportsAsync returns an empty list when no templates are found.
            if (!reports.Any() || reports.Any(item => item.Report == null || item.Report.Length == 0))
            {
                throw new BusinessException("Report was not generated because rdl template was not configured correctly");
            }


            // Use only the first one since we generate report per item.
            var order = await _reportService.GetOrderItemVariableReportView(serviceOrderItemId);
            // The file name comes from the item's variable report view, which is loaded separately
            // from the report data.
            var (fileName, _, _) = await _reportNameService.ComposeOrderItemReportFileNameAsync(reportDefinition.Id, order);

            // The report is saved under the "ServiceOrderItem" key, using the item id rather than
            // the order id.
            await SaveReportAsync("ServiceOrderItem", reports[0].Report, id: serviceOrderItemId, fileName, reportDefinition);
        }

        /// <summary>
        /// Loads report data once for all items, then renders each item separately. The datasets
        /// found in the templates decide which services are called. Each fetch is guarded by its
        /// dataset name and otherwise left as an empty list, so a template that names no dataset
        /// still gets empty collections rather than nulls.
        /// </summary>
        private async Task<List<ItemReportSource>> GenerateReportsAsync(ReportDefinition reportDefinition, int serviceOrderId, ICollection<ServiceOrderItemTemplateView> itemTemplates)
        {
            // When the input is null or empty, the method returns before any service call or
            // template parsing.
            if (itemTemplates == null || !itemTemplates.Any())
            {
                return new List<ItemReportSource>();
            }

            // The exception is thrown only when every template is null, so a mix of null and
            // non-null templates passes this check. The single string argument is the parameter
            // name, "RdlcTemplate".
            if (itemTemplates.All(item => item.RdlcTemplate == null))
            {
                throw new ArgumentNullException($"{nameof(ServiceOrderItemTemplateView.RdlcTemplate)}");
            }

            // This starts as a blank order. It is replaced only when "SydabexServiceOrder" is
            // configured, so otherwise its defaults feed VendorCompanyId for certifications and
            // the DisplayPartRepairs flag.
            ServiceOrderReport order = new ServiceOrderReport();
            List<DocumentReport> documents = new List<DocumentReport>();
            List<ServiceOrderTaskReport> orderTasks = new List<ServiceOrderTaskReport>();
            // These variables stay empty unless "SydabexServiceOrder" is configured. They are
            // passed whole to every item as its custom fields.
            Dictionary<string, string> reportVariables = new Dictionary<string, string>();
            List<ExternalDataReport> externalDataReports = new List<ExternalDataReport>();

            // Select is deferred, so the template bytes are parsed into XML only when
            // GetConfiguredDatasets enumerates this sequence.
            var docs = itemTemplates.Select(item => item.RdlcTemplate.CreateXmlDocument());

            // The result is the collection of dataset names used across all templates. Every
            // guarded block below checks it before calling a service.
            var datasets = ServiceReportUtil.GetConfiguredDatasets(docs);

            // Each entry yields one report, so the id order here sets the order of the returned
            // reports.
            var serviceOrderItemIds = itemTemplates.Select(item => item.ServiceOrderItemId).ToArray();

            var isSydabexDocumentReferenced = datasets.IsConfigured("SydabexDocument");

            // The order summary and the report variables are loaded together under one dataset
            // name.
            if (datasets.IsConfiguredOld("SydabexServiceOrder")){
                order = await _orderService.GetServiceOrderSummaryReportAsync(serviceOrderId);
                reportVariables = await _reportService.GetReportVariableValuesAsync(reportDefinition.Id);
            }

            if (datasets.IsConfiguredOld("SydabexServiceOrderTask")){
                orderTasks = await _orderService.GetServiceOrderTasksAsync(serviceOrderId);
            }

            var orderItemTasks = new List<ServiceOrderItemTaskReport>();
            if (datasets.IsConfiguredOld("SydabexServiceOrderItemTask")){
                // Item tasks are loaded for all items in one call and split per item inside the
                // loop.
                orderItemTasks = await _orderService.GetServiceOrderItemTaskReportsAsync(serviceOrderItemIds);
            }

            var orderItemOptions = new List<ServiceOrderItemOptionReport>();
            if (datasets.IsConfiguredOld("SydabexServiceOrderItemOptionDataSet"))
            {
                orderItemOptions = await _orderService.GetServiceOrderItemOptionReportsAsync(serviceOrderItemIds);
            }

            var refStandards = new List<ReferenceStandardReport>();

            if (datasets.IsConfiguredOld("SydabexReferenceStandard"))
            {
                refStandards = await _measurementService.GetReferenceStandardsByItemsAsync(serviceOrderItemIds);
            }

            // Tool ids come only from the reference standards. If "SydabexReferenceStandard" is
            // not configured, this array is empty and no tool attributes match, even when
            // "SydabexToolAttribute" is configured.
            var toolIds = refStandards.Where(item => item.ToolId.HasValue).Select(item => item.ToolId.Value).ToArray();

            var toolAttributes = new List<ToolAttributeReport>();
            if (datasets.IsConfigured("SydabexToolAttribute"))
            {
                // Tool attributes are loaded once for the tools of all items. Each item later
                // keeps only the attributes whose tool appears among its own reference standards.
                toolAttributes = await _attributeService.GetToolAttributesAsync(toolIds);
            }

            var orderItems = new List<ServiceOrderItemReport>();
            if (datasets.IsConfiguredOld("SydabexServiceOrderItem"))
            {
                orderItems = await _orderService.GetServiceOrderItemReportsByItemsAsync(serviceOrderItemIds);
            }

            // Asset ids likewise depend on the order items being loaded. Without
            // "SydabexServiceOrderItem", asset attributes are queried with no ids.
            var assetIds = orderItems.Select(item => item.AssetId).ToArray();

            var assetAttributes = new List<AssetAttributeReport>();
            if (datasets.IsConfigured("SydabexAssetAttribute"))
            {
                assetAttributes = await _attributeService.GetAssetAttributesAsync(assetIds);
            }

            var asFoundMeasurements = new List<MeasurementReport>();
            var asLeftMeasurements = new List<MeasurementReport>();
            var allMeasurements = new List<MeasurementAllReport>();
            // A single call returns the as-found, as-left and combined lists. It runs if any one
            // of the three dataset names is present, and all three lists are then filled.
            if (datasets.IsConfiguredOld("SydabexResultAsFound")
                || datasets.IsConfiguredOld("SydabexResultAsLeft")
                || datasets.IsConfiguredOld("SydabexResultAll"))
            {
                (asFoundMeasurements, asLeftMeasurements, allMeasurements) = await _measurementService.GetMeasurementReportsByItemsAsync(serviceOrderItemIds);
            }

            var mFields = new List<MeasurementFieldReport>();
            if (datasets.IsConfigured("SydabexMeasurementField"))
            {
                mFields = await _measurementService.GetMeasurementFieldsByOrderItemsAsync(serviceOrderItemIds);
            }

            var charts = new List<MeasurementChartReport>();
            // Charts also back the "SydabexIso" dataset, so either name triggers the load.
            if (datasets.IsConfigured("SydabexMeasurementChart") || datasets.IsConfiguredOld("SydabexIso"))
            {
                charts = await _measurementService.GetMeasurementChartReportsAsync(serviceOrderItemIds);
            }

            var certifications = new List<CompanyCertificationReport>();
            if (datasets.IsConfigured("SydabexCompanyCertification"))
            {
                // The vendor id is read from the order. When "SydabexServiceOrder" is not
                // configured, it is the blank order's default value.
                certifications = await _orderService.GetCompanyCertificationReportsAsync(order.VendorCompanyId);
            }

            datasets.IsConfigured("SydabexExternalData");

            // These three loads run on every call, whatever datasets the templates use.
            var serviceOrderItemFieldData = await _orderService.GetServiceOrderItemFieldsByOrderItemsAsync(serviceOrderItemIds);
            var orderAssigneesData = await _orderService.GetServiceOrderAssigneesAsync(serviceOrderId);
            var serviceOrderItemStatusHistoryData = await _orderService.GetServiceOrderItemStatusHistoriesAsync(serviceOrderItemIds);

            // Both helpers apply their own dataset check and return an empty list when the name is
            // absent.
            var orderNotes = await GetServiceOrderNotesAsync(serviceOrderId, datasets);
            var serviceOrderCharges = await GetServiceOrderChargesAsync(serviceOrderId, datasets);

            var reports = new List<ItemReportSource>();

            // The loaded flag is captured before any item can clear it, and it is restored at the
            // start of each iteration.
            var displayPartRepairs = order.DisplayPartRepairs;
            foreach (var serviceOrderItemId in serviceOrderItemIds)
            {
                order.DisplayPartRepairs = displayPartRepairs;
                // The asset and tool id arrays are reassigned for the current item. The attribute
                // filters below therefore match only that item's assets and tools, and an
                // attribute shared by two items appears in both reports.
                assetIds = orderItems.Where(item => item.OrderItemId == serviceOrderItemId).Select(item => item.AssetId).ToArray();

                toolIds = refStandards.Where(item => item.ServiceOrderItemId == serviceOrderItemId).Where(item => item.ToolId.HasValue).Select(item => item.ToolId.Value).ToArray();

                // This takes the first template row for the item, so it is null if that row has no
                // template.
                var rdlcTemplate = itemTemplates.Where(item => item.ServiceOrderItemId == serviceOrderItemId).Select(item => item.RdlcTemplate).FirstOrDefault();

                // Every bulk list is filtered to this item. Order-level data, meaning the order
                // itself, documents, tasks, certifications, variables, assignees, notes and
                // charges, is passed whole to every item, and the same order object is mutated on
                // each pass.
                var report = await GenerateReportAsync(order, documents, orderTasks,
                                                               orderItemTasks.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               orderItemOptions.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               refStandards.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               orderItems.Where(item => item.OrderItemId == serviceOrderItemId).ToList(),
                                                               asFoundMeasurements.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               asLeftMeasurements.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               allMeasurements.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               charts.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               assetAttributes.Where(item => assetIds.Contains(item.AssetId)).ToList(),
                                                               toolAttributes.Where(item => toolIds.Contains(item.ToolId)).ToList(),
                                                               mFields.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               certifications, reportVariables,
                                                               externalDataReports.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               serviceOrderItemFieldData.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(),
                                                               serviceOrderItemStatusHistoryData.Where(item => item.ServiceOrderItemId == serviceOrderItemId).ToList(), orderAssigneesData, orderNotes, serviceOrderCharges,
                                                               rdlcTemplate, datasets, reportDefinition.ExportFormat);


                // The rendered bytes are paired with their item id. Both callers check for null or
                // empty bytes.
                reports.Add(new ItemReportSource(report, serviceOrderItemId));

            }

            return reports;
        }

        /// <summary>
        /// Returns an empty list unless a template uses "SydabexServiceOrderNotes".
        /// </summary>
        private async Task<List<ServiceOrderNoteReport>> GetServiceOrderNotesAsync(int serviceOrderId, ICollection<string> datasets)
        {
            // The list stays empty unless the notes dataset is configured, so callers never
            // receive null from this helper.
            var orderNotes = new List<ServiceOrderNoteReport>();

            if (datasets.IsConfigured("SydabexServiceOrderNotes"))
            {
                orderNotes = await _orderService.GetServiceOrderNotesAsync(serviceOrderId);
            }

            return orderNotes;
        }

        /// <summary>
        /// Returns an empty list unless a template uses "SydabexServiceOrderCharge".
        /// </summary>
        private async Task<List<ServiceOrderChargeReport>> GetServiceOrderChargesAsync(int serviceOrderId, ICollection<string> datasets)
        {
            // The check returns early, which skips the service call entirely.
            if (!datasets.IsConfigured("SydabexServiceOrderCharge"))
            {
                return new List<ServiceOrderChargeReport>();
            }

            return await _orderService.GetServiceOrderChargesAsync(serviceOrderId);
        }

        /// <summary>
        /// Sets the per-item display flags on the shared order, then renders the item's data into
        /// bytes through a new AssetDetailReport in the export format of the definition.
        /// </summary>
        private async Task<byte[]> GenerateReportAsync(ServiceOrderReport order, ICollection<DocumentReport> documents, ICollection<ServiceOrderTaskReport> orderTasks,
                                                        ICollection<ServiceOrderItemTaskReport> orderItemTasks, ICollection<ServiceOrderItemOptionReport> orderItemOptions, ICollection<ReferenceStandardReport> refStandards,
                                                        ICollection<ServiceOrderItemReport> orderItems,
                                                        ICollection<MeasurementReport> asFoundMeasurements, ICollection<MeasurementReport> asLeftMeasurements, ICollection<MeasurementAllReport> allMeasurements,
                                                        ICollection<MeasurementChartReport> charts, ICollection<AssetAttributeReport> assetAttributes,
                                                        ICollection<ToolAttributeReport> toolAttributes, ICollection<MeasurementFieldReport> measurementFields,
                                                        ICollection<CompanyCertificationReport> companyCertifications, IDictionary<string, string> customFields, ICollection<ExternalDataReport> externalDataReports,
                                                        ICollection<ServiceOrderItemFieldReport> serviceOrderItemFieldReports, ICollection<ServiceOrderItemStatusHistoryReport> serviceOrderItemStatusHistoryReports, ICollection<ServiceOrderAssigneeReport> orderAssigneesReports,
                                                        ICollection<ServiceOrderNoteReport> serviceOrderNoteReports, ICollection<ServiceOrderChargeReport> serviceOrderChargeReports,
                                                        byte[] rdlcTemplate, ICollection<string> datasets, ReportExportFormat reportExportFormat)
        {
            // The part-repair check runs only when the item dataset is configured. Otherwise the
            // flag keeps the value restored in the caller's loop.
            if (datasets.IsConfiguredOld("SydabexServiceOrderItem")){
                // All() is true on an empty list. An item with no order rows, or with every
                // PartName blank, hides part repairs. The flag is reset to the order's loaded
                // value before each item, so one item clearing it does not affect later items.
                if (orderItems.All(item => string.IsNullOrWhiteSpace(item.PartName)))
                {
                    order.DisplayPartRepairs = false;
                }
            }

            var imageReports = new List<OrderItemImageReport>();

            // These flags are recomputed from each item's own filtered lists, so unlike
            // DisplayPartRepairs they need no reset. For example, an item with no as-left rows
            // gets DisplayAsLeft set to false.
            order.DisplayAsFound = asFoundMeasurements.Any();
            order.DisplayAsLeft = asLeftMeasurements.Any();

            // The positional argument order here differs from this method's parameter order. For
            // example, customFields follows orderItems, and status history comes before field
            // reports. Any change must match the order that GenerateReport expects.
            var report = await new AssetDetailReport(_pdfGenerator).GenerateReport(order, documents, orderItems, customFields,
                                                           orderTasks, orderItemTasks, orderItemOptions, asFoundMeasurements, asLeftMeasurements, allMeasurements, refStandards, charts,
                                                           assetAttributes, toolAttributes, imageReports, measurementFields,
                                                           companyCertifications, externalDataReports, serviceOrderItemStatusHistoryReports, serviceOrderItemFieldReports,
                                                           orderAssigneesReports, serviceOrderNoteReports, serviceOrderChargeReports, rdlcTemplate, reportExportFormat.ToReportType());
            return report;
        }
    }
}
