/*
 * Builds the service order detail report from an RDLC template and fifteen row collections, and
 * returns the rendered bytes in the requested format. The template is checked for null and parsed
 * into an XDocument. BarcodeUtils then receives that document with a fixed attribute name for each
 * code slot: the order, each item (one QR code and three barcodes), each as-found and as-left
 * measurement, and each combined measurement row. Each collection is then bound to its template
 * dataset by name, and SydabexReport renders the template bytes with those datasets.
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
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Report.Reports
{
    public sealed class OrderDetailReport
    {
        /// <summary>
        /// Passed to every BarcodeUtils call below. QR code calls add DefaultUrlParameterName and
        /// barcode calls add FieldParameterName as their last argument.
        /// </summary>
        private const string ParametersTag = "Variable";
        private const string FieldParameterName = "FieldName";
        private const string DefaultUrlParameterName = "Url";

        /// <summary>
        /// Each attribute name identifies one QR code or barcode slot. The order and item names
        /// equal those used by OrderSummaryReport.
        /// </summary>
        private static readonly string OrderQrCodeAttribute = "SydabexServiceOrderQrCode";
        private static readonly string OrderBarCodeAttribute = "SydabexServiceOrderBarCode";
        private static readonly string ItemQrCodeAttribute = "SydabexServiceOrderItemQrCode";
        private static readonly string ItemBarCodeAttribute = "SydabexServiceOrderItemBarCode";
        /// <summary>
        /// Each item is passed with these two names as well as ItemBarCodeAttribute, giving three
        /// barcode calls per item.
        /// </summary>
        private static readonly string ItemBarCodeAttribute2 = "SydabexServiceOrderItemBarCode2";
        private static readonly string ItemBarCodeAttribute3 = "SydabexServiceOrderItemBarCode3";

        /// <summary>
        /// Used only for rows of measurementAllReports. As-found and as-left rows use the
        /// Measurement names below.
        /// </summary>
        private static readonly string MeasurementAllQrCodeAttribute = "SydabexResultAllQrCode";
        private static readonly string MeasurementAllBarCodeAttribute = "SydabexResultAllBarCode";

        private static readonly string MeasurementQrCodeAttribute = "SydabexMeasurementQrCode";
        private static readonly string MeasurementBarCodeAttribute = "SydabexMeasurementBarCode";

        /// <summary>
        /// customFields defaults to null and is only forwarded to ServiceReportUtil. Every
        /// collection is bound as given, so an empty one supplies its dataset with no rows.
        /// </summary>
        public async Task<byte[]> GenerateReport(ServiceOrderReport serviceOrderReport,
            ICollection<DocumentReport> documentReports,
            ICollection<ServiceOrderChargeReport> serviceOrderChargeReports,
            ICollection<ServiceOrderItemReport> serviceOrderItemReports,
            ICollection<ServiceOrderTaskReport> serviceOrderTaskReports,
            ICollection<MeasurementReport> asFoundReports,
            ICollection<MeasurementReport> asLeftReports,
            ICollection<MeasurementAllReport> measurementAllReports,
            ICollection<ReferenceStandardReport> referenceStandardReports,
            ICollection<AssetAttributeReport> assetAttributeReports,
            ICollection<ToolAttributeReport> toolAttributeReports,
            ICollection<MeasurementFieldReport> measurementFieldsReport,
            ICollection<CompanyCertificationReport> certificationReports,
            ICollection<ServiceOrderAssigneeReport> serviceOrderAssigneesReport,
            ICollection<ServiceOrderNoteReport> serviceOrderNotesReport,
            byte[] rdlcTemplate,
            ReportResourceType reportResourceType,
            IEnumerable<KeyValuePair<string, string>>? customFields = null)
        {

            // Only the template is checked here. A null serviceOrderItemReports fails at its loop
            // below instead.
            if (rdlcTemplate == null)
            {
                throw new ArgumentNullException(nameof(rdlcTemplate), Localization.Properties.Resources.Report_RdlcTemplateIsNull);
            }

            // Malformed template XML throws from XDocument.Load before any barcode work starts.
            var xmlDoc = rdlcTemplate.CreateXDocument();

            // Order codes are set once, before the per-item loop. Each call is awaited in turn, so
            // codes are processed one at a time in the listed order.
            await BarcodeUtils.SetQrCodeAsync(serviceOrderReport, xmlDoc, ParametersTag, OrderQrCodeAttribute, DefaultUrlParameterName);
            await BarcodeUtils.SetBarCodeAsync(serviceOrderReport, xmlDoc, ParametersTag, OrderBarCodeAttribute, FieldParameterName);

            foreach (var serviceOrderItemReport in serviceOrderItemReports)
            {
                await BarcodeUtils.SetQrCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemBarCodeAttribute, FieldParameterName);

                await BarcodeUtils.SetBarCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemBarCodeAttribute2, FieldParameterName);
                await BarcodeUtils.SetBarCodeAsync(serviceOrderItemReport, xmlDoc, ParametersTag, ItemBarCodeAttribute3, FieldParameterName);
            }

            // As-found and as-left measurements get identical barcode handling, and each is bound
            // as its own dataset beside the combined measurementAllReports list.
            var allMeasurements = asFoundReports.Concat(asLeftReports);

            // Concat is lazy: as-found rows are visited first, then as-left rows, both under the
            // same two Measurement attribute names.
            foreach (var measurementReport in allMeasurements)
            {
                await BarcodeUtils.SetQrCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementBarCodeAttribute, FieldParameterName);
            }

            // Combined rows go through the same two calls but under the ResultAll attribute names
            // instead.
            foreach (var measurementReport in measurementAllReports)
            {
                await BarcodeUtils.SetQrCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementAllQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementAllBarCodeAttribute, FieldParameterName);
            }

            // Each dataset name must match a DataSet name in the template exactly. A name missing
            // from this list leaves that template dataset with no data source. The order row is
            // built by ServiceReportUtil together with any custom fields, as in the summary report.
            var datasetViews = new List<ReportDatasetView>
            {
                new ("SydabexDocument", documentReports),
                new ("SydabexServiceOrder", ServiceReportUtil.GetServiceOrderData(serviceOrderReport, customFields)),
                new ("SydabexServiceOrderItem", serviceOrderItemReports),
                new ("SydabexServiceOrderTask", serviceOrderTaskReports),
                new ("SydabexResultAsFound", asFoundReports),
                new ("SydabexResultAsLeft", asLeftReports),
                new ("SydabexResultAll", measurementAllReports),
                new ("SydabexReferenceStandard", referenceStandardReports),
                new ("SydabexAssetAttribute", assetAttributeReports),
                new ("SydabexToolAttribute", toolAttributeReports),
                new ("SydabexMeasurementField", measurementFieldsReport),
                new ("SydabexServiceOrderCharge", serviceOrderChargeReports),
                new ("SydabexCompanyCertification", certificationReports),
                new ("SydabexServiceOrderAssignee", serviceOrderAssigneesReport),
                new ("SydabexServiceOrderNotes", serviceOrderNotesReport)
            };

            // SydabexReport receives the requested format, and its RenderAsync gets the template
            // bytes and the dataset list built above.
            var sydabexReport = new SydabexReport(reportResourceType);

            return await sydabexReport.RenderAsync(rdlcTemplate, datasetViews);
        }
    }
}
