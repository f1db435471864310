/*
 * Builds the full asset-detail report for one service order. It checks the template and the order,
 * then passes the order, each order item and each measurement record to BarcodeUtils, together
 * with the parsed template, a fixed tag name and the attribute name for that record type. It then
 * renders the RDLC template against a fixed set of named datasets. When the order asks for
 * separate measurement printing, the template is rendered once for as-found and once for as-left
 * results, and the injected PDF generator joins the two outputs; otherwise the single render is
 * returned directly.
 */
using Sydabex.Core.Reports;
using Sydabex.Core.Lib.Enums;
using Sydabex.Localization.Properties;
using Sydabex.Report.Core;
using Sydabex.Report.Datasets;
using Sydabex.Report.Extensions;
using Sydabex.Report.Interfaces;
using Sydabex.Report.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Threading.Tasks;
using Sydabex.Report.Views;

namespace Sydabex.Report.Reports
{
    /// <summary>
    /// Keeps no per-call state: every GenerateReport call builds its own XDocument, dataset lists
    /// and report engine, so nothing carries over from one call to the next.
    /// </summary>
    public sealed class AssetDetailReport
    {
        /// <summary>
        /// Used only in the separate-printing branch to join the two rendered outputs; the
        /// single-render branch never touches it.
        /// </summary>
        private readonly IPdfGenerator _pdfGenerator;

        /// <summary>
        /// Order-level attribute names, passed to BarcodeUtils together with ParametersTag for the
        /// serviceOrderReport object.
        /// </summary>
        private static readonly string OrderQrCodeAttribute = "SydabexServiceOrderQrCode";
        private static readonly string OrderBarCodeAttribute = "SydabexServiceOrderBarCode";

        /// <summary>
        /// Item-level names: each order item goes to BarcodeUtils once with the QR name and once
        /// with each of the three bar code names.
        /// </summary>
        private static readonly string ItemQrCodeAttribute = "SydabexServiceOrderItemQrCode";
        private static readonly string ItemBarCodeAttribute = "SydabexServiceOrderItemBarCode";
        private static readonly string ItemBarCodeAttribute2 = "SydabexServiceOrderItemBarCode2";
        private static readonly string ItemBarCodeAttribute3 = "SydabexServiceOrderItemBarCode3";

        /// <summary>
        /// Used only for MeasurementAllReport records; as-found and as-left records share the
        /// separate Measurement* constants below.
        /// </summary>
        private static readonly string MeasurementAllQrCodeAttribute = "SydabexResultAllQrCode";
        private static readonly string MeasurementAllBarCodeAttribute = "SydabexResultAllBarCode";

        /// <summary>
        /// ParametersTag is passed on every BarcodeUtils call; FieldParameterName goes with every
        /// bar code call and DefaultUrlParameterName with every QR call.
        /// </summary>
        private const string ParametersTag = "Variable";
        private const string MeasurementQrCodeAttribute = "SydabexMeasurementQrCode";
        private const string MeasurementBarCodeAttribute = "SydabexMeasurementBarCode";
        private const string FieldParameterName = "FieldName";
        private const string DefaultUrlParameterName = "Url";

        /// <summary>
        /// pdfGenerator is stored without a null check, and it is only dereferenced when separate
        /// measurement printing reaches RenderListToPdf.
        /// </summary>
        public AssetDetailReport(IPdfGenerator pdfGenerator)
        {
            _pdfGenerator = pdfGenerator;
        }

        /// <summary>
        /// Only rdlcTemplate and serviceOrderReport are checked for null. The item, as-found,
        /// as-left and all-results collections are walked with foreach, so a null one throws
        /// NullReferenceException in its loop. Empty collections give loops that do nothing and
        /// datasets with no rows. Returns the bytes of the single render, or the combined result of
        /// the two renders.
        /// </summary>
        public async Task<byte[]> GenerateReport(
            ServiceOrderReport serviceOrderReport,
            ICollection<DocumentReport> documentReports,
            ICollection<ServiceOrderItemReport> serviceOrderItemReports,
            IEnumerable<KeyValuePair<string, string>> customFields,
            ICollection<ServiceOrderTaskReport> serviceOrderTaskReports,
            ICollection<ServiceOrderItemTaskReport> serviceOrderItemTaskReports,
            ICollection<ServiceOrderItemOptionReport> serviceOrderItemOptionReports,
            ICollection<MeasurementReport> asFoundReports,
            ICollection<MeasurementReport> asLeftReports,
            ICollection<MeasurementAllReport> measurementsAllReports,
            ICollection<ReferenceStandardReport> referenceStandardReport,
            ICollection<MeasurementChartReport> chartReports,
            ICollection<AssetAttributeReport> assetAttributeReports,
            ICollection<ToolAttributeReport> toolAttributeReports,
            ICollection<OrderItemImageReport> imagesReport,
            ICollection<MeasurementFieldReport> measurementFieldReports,
            ICollection<CompanyCertificationReport> certificationReports,
            ICollection<ExternalDataReport> externalDataReports,
            ICollection<ServiceOrderItemStatusHistoryReport> serviceOrderItemStatusHistoryReports,
            ICollection<ServiceOrderItemFieldReport> serviceOrderItemFieldReports,
            ICollection<ServiceOrderAssigneeReport> serviceOrderAssigneesReports,
            ICollection<ServiceOrderNoteReport> serviceOrderNoteReports,
            ICollection<ServiceOrderChargeReport> serviceOrderChargeReports,
            byte[] rdlcTemplate,
            ReportResourceType reportResourceType)
        {
            // rdlcTemplate is checked first, so when both it and serviceOrderReport are null the
            // exception names rdlcTemplate.
            if (rdlcTemplate == null)
            {
                throw new ArgumentNullException(nameof(rdlcTemplate), Resources.Report_RdlcTemplateIsNull);
            }

            if (serviceOrderReport == null)
            {
                throw new ArgumentNullException(nameof(serviceOrderReport), Resources.OrderReportService_ServiceOrderModelIsNull);
            }

            // Parsed once and shared by every BarcodeUtils call below, in this order: the order,
            // then the items, then the as-found, as-left and all-results records.
            XDocument xmlDoc = XDocumentExtension.CreateXDocument(rdlcTemplate);

            // Isos
            Collection<IsoReport> isoImages = new();

            // ServiceOrder
            await BarcodeUtils.SetQrCodeAsync(serviceOrderReport, xmlDoc, ParametersTag, OrderQrCodeAttribute, DefaultUrlParameterName);
            // The order object goes through the QR call with the Url parameter name, then through
            // the bar code call with the FieldName parameter name; the loops below repeat this
            // pairing.
            await BarcodeUtils.SetBarCodeAsync(serviceOrderReport, xmlDoc, ParametersTag, OrderBarCodeAttribute, FieldParameterName);

            // Loop ServiceOrderItem
            foreach (ServiceOrderItemReport serviceOrderItem in serviceOrderItemReports)
            {
                // Each call is awaited before the next starts, so an order with 3 items makes 12
                // calls in sequence against the same xmlDoc.
                await BarcodeUtils.SetQrCodeAsync(serviceOrderItem, xmlDoc, ParametersTag, ItemQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(serviceOrderItem, xmlDoc, ParametersTag, ItemBarCodeAttribute, FieldParameterName);
                await BarcodeUtils.SetBarCodeAsync(serviceOrderItem, xmlDoc, ParametersTag, ItemBarCodeAttribute2, FieldParameterName);
                await BarcodeUtils.SetBarCodeAsync(serviceOrderItem, xmlDoc, ParametersTag, ItemBarCodeAttribute3, FieldParameterName);
            }

            // Loop Results
            foreach (MeasurementReport asFoundReport in asFoundReports)
            {
                // As-found and as-left records use the same MeasurementQrCode and
                // MeasurementBarCode names, so the two loops differ only in the collection they
                // walk.
                await BarcodeUtils.SetQrCodeAsync(asFoundReport, xmlDoc, ParametersTag, MeasurementQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(asFoundReport, xmlDoc, ParametersTag, MeasurementBarCodeAttribute, FieldParameterName);
            }

            foreach (MeasurementReport measurementReport in asLeftReports)
            {
                await BarcodeUtils.SetQrCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementBarCodeAttribute, FieldParameterName);
            }

            // All-results records are the one measurement type with their own attribute names.
            foreach (MeasurementAllReport measurementReport in measurementsAllReports)
            {
                await BarcodeUtils.SetQrCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementAllQrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(measurementReport, xmlDoc, ParametersTag, MeasurementAllBarCodeAttribute, FieldParameterName);
            }

            // The SydabexServiceOrder dataset receives this collection, built from the order and
            // customFields, rather than serviceOrderReport itself.
            ICollection<ServiceOrderReport> serviceOrderData = ServiceReportUtil.GetServiceOrderData(serviceOrderReport, customFields);

            // A fresh engine is created per call and configured by reportResourceType; with
            // separate printing, this one instance performs both renders.
            ISydabexReport reportEngine = new SydabexBaseReport(reportResourceType);

            // Holds the single render or the combined output, depending on which branch runs.
            byte[] renderAsync;

            // With separate printing the template is rendered twice. The first pass fills only
            // SydabexResultAsFound and the second only SydabexResultAsLeft. The unused result
            // dataset gets an empty list rather than being dropped, so both passes supply the same
            // dataset names. All other datasets are identical in both passes, so shared sections
            // appear in both documents.
            if (serviceOrderReport.PrintSeparateMeasurement)
            {
                // SydabexIso gets the isoImages collection created empty above, in each of the
                // three dataset lists, so that dataset never has rows here. This render comes
                // first, and its bytes stay first in the list given to the PDF generator.
                byte[] asFoundBytes = await reportEngine.RenderAsync(rdlcTemplate, new List<ReportDatasetView>
                {
                    new ReportDatasetView("SydabexDocument", documentReports),
                    new ReportDatasetView("SydabexServiceOrder", serviceOrderData),
                    new ReportDatasetView("SydabexServiceOrderTask", serviceOrderTaskReports),
                    new ReportDatasetView("SydabexServiceOrderItem", serviceOrderItemReports),
                    new ReportDatasetView("SydabexServiceOrderItemTask", serviceOrderItemTaskReports),
                    new ReportDatasetView("SydabexServiceOrderItemOptionDataSet", serviceOrderItemOptionReports),
                    new ReportDatasetView("SydabexResultAsFound", asFoundReports),
                    new ReportDatasetView("SydabexResultAsLeft", new List<object>()),
                    new ReportDatasetView("SydabexResultAll", measurementsAllReports),
                    new ReportDatasetView("SydabexReferenceStandard", referenceStandardReport),
                    new ReportDatasetView("SydabexIso", isoImages),
                    new ReportDatasetView("SydabexMeasurementChart", chartReports),
                    new ReportDatasetView("SydabexImage", imagesReport),
                    new ReportDatasetView("SydabexAssetAttribute", assetAttributeReports),
                    new ReportDatasetView("SydabexToolAttribute", toolAttributeReports),
                    new ReportDatasetView("SydabexMeasurementField", measurementFieldReports),
                    new ReportDatasetView("SydabexServiceOrderItemField", serviceOrderItemFieldReports),
                    new ReportDatasetView("SydabexCompanyCertification", certificationReports),
                    new ReportDatasetView("SydabexExternalData", externalDataReports),
                    new ReportDatasetView("SydabexServiceOrderAssignee",serviceOrderAssigneesReports),
                    new ReportDatasetView("SydabexServiceOrderItemStatusHistory", serviceOrderItemStatusHistoryReports),
                    new ReportDatasetView("SydabexServiceOrderNotes", serviceOrderNoteReports),
                    new ReportDatasetView("SydabexServiceOrderCharge", serviceOrderChargeReports)
                });

                // The three dataset lists are maintained separately, so a dataset name added to
                // one list has to be added to the other two, or that render will not receive it.
                byte[] asLeftBytes = await reportEngine.RenderAsync(rdlcTemplate, new List<ReportDatasetView>
                {
                    new ReportDatasetView("SydabexDocument", documentReports),
                    new ReportDatasetView("SydabexServiceOrder", serviceOrderData),
                    new ReportDatasetView("SydabexServiceOrderTask", serviceOrderTaskReports),
                    new ReportDatasetView("SydabexServiceOrderItem", serviceOrderItemReports),
                    new ReportDatasetView("SydabexServiceOrderItemTask", serviceOrderItemTaskReports),
                    new ReportDatasetView("SydabexServiceOrderItemOptionDataSet", serviceOrderItemOptionReports),
                    new ReportDatasetView("SydabexResultAsFound", new List<object>()),
                    new ReportDatasetView("SydabexResultAsLeft", asLeftReports),
                    new ReportDatasetView("SydabexResultAll", measurementsAllReports),
                    new ReportDatasetView("SydabexReferenceStandard", referenceStandardReport),
                    new ReportDatasetView("SydabexIso", isoImages),
                    new ReportDatasetView("SydabexMeasurementChart", chartReports),
                    new ReportDatasetView("SydabexImage", imagesReport),
                    new ReportDatasetView("SydabexAssetAttribute", assetAttributeReports),
                    new ReportDatasetView("SydabexToolAttribute", toolAttributeReports),
                    new ReportDatasetView("SydabexMeasurementField", measurementFieldReports),
                    new ReportDatasetView("SydabexCompanyCertification", certificationReports),
                    new ReportDatasetView("SydabexServiceOrderItemField", serviceOrderItemFieldReports),
                    new ReportDatasetView("SydabexExternalData", externalDataReports),
                    new ReportDatasetView("SydabexServiceOrderAssignee",serviceOrderAssigneesReports),
                    new ReportDatasetView("SydabexServiceOrderItemStatusHistory", serviceOrderItemStatusHistoryReports),
                    new ReportDatasetView("SydabexServiceOrderNotes", serviceOrderNoteReports),
                    new ReportDatasetView("SydabexServiceOrderCharge", serviceOrderChargeReports)
                });

                // The list holds the as-found render before the as-left render, and whatever
                // RenderListToPdf returns becomes the method's result.
                renderAsync = await _pdfGenerator.RenderListToPdf(new List<byte[]> { asFoundBytes, asLeftBytes });
            }
            else
            {
                // This is a single pass with both result datasets filled, and the engine output is
                // returned without going through _pdfGenerator.
                renderAsync = await reportEngine.RenderAsync(rdlcTemplate, new List<ReportDatasetView>
                {
                    new ReportDatasetView("SydabexDocument", documentReports),
                    new ReportDatasetView("SydabexServiceOrder", serviceOrderData),
                    new ReportDatasetView("SydabexServiceOrderTask", serviceOrderTaskReports),
                    new ReportDatasetView("SydabexServiceOrderItem", serviceOrderItemReports),
                    new ReportDatasetView("SydabexServiceOrderItemTask", serviceOrderItemTaskReports),
                    new ReportDatasetView("SydabexServiceOrderItemOptionDataSet", serviceOrderItemOptionReports),
                    new ReportDatasetView("SydabexResultAsFound", asFoundReports),
                    new ReportDatasetView("SydabexResultAsLeft", asLeftReports),
                    new ReportDatasetView("SydabexResultAll", measurementsAllReports),
                    new ReportDatasetView("SydabexReferenceStandard", referenceStandardReport),
                    new ReportDatasetView("SydabexIso", isoImages),
                    new ReportDatasetView("SydabexMeasurementChart", chartReports),
                    new ReportDatasetView("SydabexImage", imagesReport),
                    new ReportDatasetView("SydabexAssetAttribute", assetAttributeReports),
                    new ReportDatasetView("SydabexToolAttribute", toolAttributeReports),
                    new ReportDatasetView("SydabexMeasurementField", measurementFieldReports),
                    new ReportDatasetView("SydabexServiceOrderItemField", serviceOrderItemFieldReports),
                    new ReportDatasetView("SydabexCompanyCertification", certificationReports),
                    new ReportDatasetView("SydabexExternalData", externalDataReports),
                    new ReportDatasetView("SydabexServiceOrderAssignee",serviceOrderAssigneesReports),
                    new ReportDatasetView("SydabexServiceOrderItemStatusHistory", serviceOrderItemStatusHistoryReports),
                    new ReportDatasetView("SydabexServiceOrderNotes", serviceOrderNoteReports),
                    new ReportDatasetView("SydabexServiceOrderCharge", serviceOrderChargeReports)
                });
            }

            return renderAsync;
        }
    }
}
