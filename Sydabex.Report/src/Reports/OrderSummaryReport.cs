/*
 * Builds the service order summary report from an RDLC template and ten row collections, always as
 * PDF through the public entry point. The public GenerateReport forwards to a private overload
 * that adds the output format. That overload checks the template and order for null, parses the
 * template into an XDocument and passes it to BarcodeUtils for the order QR code and barcode and,
 * for each item, one QR code and three barcodes. The collections are then bound to template
 * datasets by name and rendered by SydabexReport. Unlike the detail report, no measurement rows or
 * measurement codes are involved.
 */
using Sydabex.Core.Reports;
using Sydabex.Core.Lib.Enums;
using Sydabex.Report.Core;
using Sydabex.Report.Datasets;
using Sydabex.Report.Extensions;
using Sydabex.Report.Utils;
using Sydabex.Report.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Report.Reports
{
    public sealed class OrderSummaryReport
    {
        /// <summary>
        /// Passed to every BarcodeUtils call. QR code calls add DefaultUrlParameterName and barcode
        /// calls add FieldParameterName.
        /// </summary>
        private const string ParametersTag = "Variable";
        private const string FieldParameterName = "FieldName";
        private const string DefaultUrlParameterName = "Url";

        /// <summary>
        /// These attribute names equal those in OrderDetailReport, so one template's order and item
        /// code slots carry the same names in both reports.
        /// </summary>
        private static readonly string OrderQrCodeAttribute = "SydabexServiceOrderQrCode";
        private static readonly string OrderBarCodeAttribute = "SydabexServiceOrderBarCode";
        private static readonly string ItemQrCodeAttribute = "SydabexServiceOrderItemQrCode";
        private static readonly string ItemBarCodeAttribute = "SydabexServiceOrderItemBarCode";
        private static readonly string ItemBarCodeAttribute2 = "SydabexServiceOrderItemBarCode2";
        private static readonly string ItemBarCodeAttribute3 = "SydabexServiceOrderItemBarCode3";

        private readonly ISydabexBarcode _barcode;

        public OrderSummaryReport(ISydabexBarcode barcode)
        {
            _barcode = barcode;
        }

        /// <summary>
        /// The dictionary is passed on unchanged, as the IEnumerable of key/value pairs that the
        /// private overload expects.
        /// </summary>
        public async Task<byte[]> GenerateReport(ServiceOrderReport serviceOrderReport,
            ICollection<DocumentReport> documentReports,
            ICollection<ServiceOrderChargeReport> serviceOrderChargeReports,
            ICollection<ServiceOrderItemReport> serviceOrderItemReports,
            ICollection<ServiceOrderTaskReport> serviceOrderTaskReports,
            ICollection<ServiceOrderItemTaskReport> serviceOrderItemTaskReports,
            ICollection<AssetAttributeReport> attributesReport,
            ICollection<ServiceOrderAssigneeReport> serviceOrderAssigneesReport,
            ICollection<CompanyCertificationReport> certificationReports,
            ICollection<ServiceOrderItemFieldReport> serviceOrderItemFieldReports,
            byte[] rdlcTemplate,
            IDictionary<string, string> customFields = null)
        {
            // The extra ReportResourceType.Pdf argument makes this call bind to the
            // thirteen-parameter private overload rather than to itself.
            return await GenerateReport(serviceOrderReport, documentReports, serviceOrderChargeReports, serviceOrderItemReports, serviceOrderTaskReports, serviceOrderItemTaskReports, attributesReport, serviceOrderAssigneesReport, certificationReports, serviceOrderItemFieldReports, rdlcTemplate, ReportResourceType.Pdf, customFields);
        }

        /// <summary>
        /// reportResourceType picks the output format handed to SydabexReport. From this class,
        /// only ReportResourceType.Pdf reaches it.
        /// </summary>
        private async Task<byte[]> GenerateReport(ServiceOrderReport serviceOrderReport,
         ICollection<DocumentReport> documentReports,
         ICollection<ServiceOrderChargeReport> serviceOrderChargeReports,
         ICollection<ServiceOrderItemReport> serviceOrderItemReports,
         ICollection<ServiceOrderTaskReport> serviceOrderTaskReports,
         ICollection<ServiceOrderItemTaskReport> serviceOrderItemTaskReports,
         ICollection<AssetAttributeReport> attributesReport,
             ICollection<ServiceOrderAssigneeReport> serviceOrderAssigneesReport,
             ICollection<CompanyCertificationReport> certificationReports,
             ICollection<ServiceOrderItemFieldReport> serviceOrderItemFieldReports,
         byte[] rdlcTemplate,
         ReportResourceType reportResourceType,
         IEnumerable<KeyValuePair<string, string>>? customFields = null)
        {
            if (rdlcTemplate == null)
            {
                throw new ArgumentNullException(nameof(rdlcTemplate), Localization.Properties.Resources.Report_RdlcTemplateIsNull);
            }

            // A null order is rejected here, before the template is parsed or any barcode is set.
            if (serviceOrderReport == null)
            {
                throw new ArgumentNullException(nameof(serviceOrderReport), Localization.Properties.Resources.Report_RdlcTemplateIsNull);
            }

            var xmlDoc = rdlcTemplate.CreateXDocument();

            await BarcodeUtils.SetQrCodeAsync(serviceOrderReport, xmlDoc, ParametersTag, OrderQrCodeAttribute, DefaultUrlParameterName);
            await BarcodeUtils.SetBarCodeAsync(serviceOrderReport, xmlDoc, ParametersTag, OrderBarCodeAttribute, FieldParameterName);

            // Each item is passed with four attribute names, one QR code and three barcodes, and
            // each call is awaited before the next.
            foreach (var serviceOrderItemReport in serviceOrderItemReports)
            {
                await BarcodeUtils.SetQrCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemBarCodeAttribute, FieldParameterName);

                await BarcodeUtils.SetBarCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemBarCodeAttribute2, FieldParameterName);
                await BarcodeUtils.SetBarCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemBarCodeAttribute3, FieldParameterName);
            }

            // As in the detail report, the order row is built by ServiceReportUtil together with
            // any custom fields, instead of binding the order object directly.
            var ordersDataSource = ServiceReportUtil.GetServiceOrderData(serviceOrderReport, customFields);
            // SydabexReport receives the requested format. The dataset names below must match the
            // template's DataSet names exactly.
            var sydabexReport = new SydabexReport(reportResourceType);

            // Item tasks and item fields are bound here as SydabexServiceOrderItemTask and
            // SydabexServiceOrderItemField, datasets that the detail report does not supply.
            var datasetViews = new List<ReportDatasetView>
            {
               new ("SydabexDocument",documentReports),
               new ("SydabexServiceOrder", ordersDataSource),
               new ("SydabexServiceOrderItem", serviceOrderItemReports),
               new ("SydabexServiceOrderTask", serviceOrderTaskReports),
               new ("SydabexServiceOrderItemTask", serviceOrderItemTaskReports),
               new ("SydabexAssetAttribute", attributesReport),
               new ("SydabexServiceOrderCharge", serviceOrderChargeReports),
               new ("SydabexCompanyCertification", certificationReports),
               new ("SydabexServiceOrderAssignee", serviceOrderAssigneesReport),
               new ("SydabexServiceOrderItemField",serviceOrderItemFieldReports)
            };

            return await sydabexReport.RenderAsync(rdlcTemplate, datasetViews);
        }
    }
}
