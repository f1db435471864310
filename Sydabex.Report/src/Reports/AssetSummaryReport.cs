/*
 * Renders one label per asset summary record and lays the labels out on pages. For each record it
 * picks the RDLC template tied to that record's service order item and passes the record to
 * BarcodeUtils for its QR and bar code names. It then renders the record with its own engine and
 * collects the output in input order. The collected renders and the page and label geometry go to
 * the injected PDF service, whose result is returned.
 */
using Sydabex.Core.Reports;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Localization.Properties;
using Sydabex.Report.Core;
using Sydabex.Report.Datasets;
using Sydabex.Report.Extensions;
using Sydabex.Report.Interfaces;
using Sydabex.Report.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Sydabex.Report.Views;
using AssetSummaryModel = Sydabex.Core.Shared.Reports.Models.AssetSummaryReport;

namespace Sydabex.Report.Reports
{
    /// <summary>
    /// The class inherits from SydabexBaseReport with the label resource type, but rendering goes
    /// through a separate SydabexAssetSummaryReport engine created for each record.
    /// </summary>
    public class AssetSummaryReport : SydabexBaseReport
    {
        private static readonly string QrCodeAttribute = "SydabexAssetServiceRecordQrCode";
        private static readonly string BarCodeAttribute = "SydabexAssetServiceRecordBarCode";

        private const string ParametersTag = "Variable";
        private const string FieldParameterName = "FieldName";
        private const string DefaultUrlParameterName = "Url";
        private readonly ISydabexPdf _sydabexPdf;

        public AssetSummaryReport(ISydabexPdf sydabexPdf) : base(ReportResourceType.LabelReport)
        {
            _sydabexPdf = sydabexPdf;
        }

        public async Task<byte[]> GenerateAssetSummaryReport(
            int pageWidth,
            int pageHeight,
            int pageLeftMargin,
            int pageTopMargin,
            int labelWidth,
            int labelHeight,
            int horizontalLabelCount,
            int verticalLabelCount,
            int horizontalLabelSpace,
            int verticalLabelSpace,
            int startRow,
            int startColumn,
            IList<AssetSummaryModel> reports,
            IList<AssetAttributeReport> assetAttributeReports,
            ICollection<ServiceOrderItemTemplateView> soiTemplates)
        {
            if (reports == null)
            {
                throw new ArgumentNullException(nameof(reports), Resources.Report_ServiceOrderModelIsNull);
            }

            // Only the two label counts are range-checked; sizes, margins, spacing and the start
            // row and column pass through as given.
            if (horizontalLabelCount <= 0 || verticalLabelCount <= 0)
            {
                throw new System.IO.InvalidDataException("HorizontalLabelCount and VerticalLabelCount should be greater than 0");
            }

            // An empty template list, or any entry with a null template, is rejected before any
            // rendering starts; a null soiTemplates also fails here, because Any throws
            // ArgumentNullException on a null source.
            if (!soiTemplates.Any() || soiTemplates.Any(item => item.RdlcTemplate == null))
            {
                throw new ArgumentNullException(nameof(reports), Resources.Report_RdlcTemplateIsNull);
            }

            List<byte[]> readyReports = new List<byte[]>();
            foreach (var report in reports)
            {
                // When several templates share the record's ServiceOrderItemId, the first one
                // wins; when none matches, FirstOrDefault yields null.
                byte[] rdlcTemplate = soiTemplates
                    .Where(item => item.ServiceOrderItemId == report.ServiceOrderItemId)
                    .Select(item => item.RdlcTemplate)
                    .FirstOrDefault();
                XDocument xmlDoc = XDocumentExtension.CreateXDocument(rdlcTemplate);


                await BarcodeUtils.SetQrCodeAsync(report, xmlDoc, ParametersTag, QrCodeAttribute, DefaultUrlParameterName);
                await BarcodeUtils.SetBarCodeAsync(report, xmlDoc, ParametersTag, BarCodeAttribute, FieldParameterName);

                // Each render sees only its own record, as a one-element array, while the full
                // asset attribute list is passed to every render.
                List<ReportDatasetView> reportDataset = new()
                    {
                    new ReportDatasetView("SydabexAssetServiceRecord", new[] { report }),
                    new ReportDatasetView("SydabexAssetAttribute", assetAttributeReports)
                    };

                SydabexAssetSummaryReport reportEngine = new SydabexAssetSummaryReport(ReportResourceType.LabelReport);

                var renderTemplate = await reportEngine.RenderAsync(rdlcTemplate, reportDataset);

                readyReports.Add(renderTemplate);
            }

            // readyReports follows the order of reports, and an empty reports list reaches this
            // call as an empty list.
            return await _sydabexPdf.GetPdfRawAsync(
               pageWidth,
               pageHeight,
               pageLeftMargin,
               pageTopMargin,
               labelWidth,
               labelHeight,
               horizontalLabelCount,
               verticalLabelCount,
               horizontalLabelSpace,
               verticalLabelSpace,
               startRow,
               startColumn,
               readyReports);
        }
    }
}
