/*
 * Renders an RDLC template with named data through the Syncfusion ReportWriter, returning PDF,
 * Word or Excel bytes, or PDF pages converted to images. Both view-based overloads use the format
 * given at construction and call the tuple overload. That overload maps the format, loads the
 * template in local mode, attaches each pair as a data source and saves the result to memory.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Reports;
using Sydabex.Core.Lib.Enums;
using Sydabex.Report.Extensions;
using Sydabex.Report.Interfaces;
using Sydabex.Report.Views;
using Syncfusion.Report;
using Syncfusion.ReportWriter;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Report.Reports
{
    public class SydabexBaseReport : ISydabexReport
    {
        private readonly ReportResourceType _reportResourceType;
        private readonly ISydabexPdf _sydabexPdf;

        public SydabexBaseReport(ReportResourceType reportResourceType)
        {
            _reportResourceType = reportResourceType;
            _sydabexPdf = DependencyResolver.Resolve<ISydabexPdf>();
        }

        public virtual async Task<byte[]> RenderAsync(byte[] rdlcTemplate, ICollection<ReportDatasetView> datasetViews)
        {
            if (rdlcTemplate == null)
            {
                throw new ArgumentNullException(nameof(rdlcTemplate));
            }

            // Each view contributes its DatasetName and DataTable, and the stored
            // _reportResourceType is used rather than a per-call format.
            var list  = datasetViews.Select(item => (item.DatasetName, item.DataTable)).ToList();

            return await RenderAsync(rdlcTemplate, list, _reportResourceType);
        }

        public virtual async Task<byte[]> RenderAsync(byte[] rdlcTemplate, ReportDatasetView datasetView)
        {
            return await RenderAsync(rdlcTemplate, new List<ReportDatasetView> { datasetView });
        }

        /// <summary>
        /// Public callers can pass a format directly here, bypassing the one given to the
        /// constructor.
        /// </summary>
        public async Task<byte[]> RenderAsync(byte[] rdlcReport, List<(string, IEnumerable)> datasetViews, ReportResourceType reportResourceType)
        {
            var report = new ReportWriter();
            var writerFormat = WriterFormat.PDF;

            // PdfImage is written as PDF and converted afterwards. Any other unmapped value keeps
            // the PDF default.
            writerFormat = reportResourceType switch
            {
                ReportResourceType.Pdf => WriterFormat.PDF,
                ReportResourceType.PdfImage => WriterFormat.PDF,
                ReportResourceType.Doc => WriterFormat.Word,
                ReportResourceType.Excel => WriterFormat.Excel,
                _ => writerFormat
            };

            // To clear the existing datasources
            report.DataSources.Clear();

            using (var stream = new MemoryStream(rdlcReport, 0, rdlcReport.Length))
            {
                stream.Position = 0;
                report.ReportProcessingMode = ProcessingMode.Local;
                report.LoadReport(stream);
            }

            var localReportDataSourceCollection = new ReportDataSourceCollection();

            // Each tuple becomes a Syncfusion data source whose name must match a DataSet in the
            // template.
            datasetViews.ForEach(item => localReportDataSourceCollection.Add(new Syncfusion.Report.ReportDataSource(item.Item1, item.Item2)));

            report.ReportProcessingMode = ProcessingMode.Local;
            report.DataSources = localReportDataSourceCollection;

            using MemoryStream streamToSave = new();
            report.Save(streamToSave, writerFormat);
            
            // For PdfImage, the saved PDF stream goes to ISydabexPdf.PdfToImageConverter, and its
            // result is returned instead of the PDF bytes.
            return reportResourceType is ReportResourceType.PdfImage ? 
                await _sydabexPdf.PdfToImageConverter(streamToSave) : 
                streamToSave.ToArray();
        }
        
    }
}
