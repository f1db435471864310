/*
 * Works out the file name and book name for generated reports. A name template is first read from
 * the RDLC of the first item report view matching the report definition's variants; when that
 * yields nothing, a template stored against the definition is used instead. The template, the
 * report definition, a default name built from the report name and the order or item number, and
 * the order or item variable view as a JObject are then handed to ReportFileUtil.ComposeFileName.
 * Upload files skip all of this and keep the name they came with.
 */
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Reports;
using Sydabex.Mobile.Reporting.Service.Extensions;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using Sydabex.Mobile.Reporting.Service.Utils;
using Sydabex.Report.Extensions;
using Sydabex.Report.Utils;
using Sydabex.Services.Services.Reports.Interfaces;
using IReportService = Sydabex.Mobile.Reporting.Service.Services.Interface.IReportService;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Services
{
    internal sealed class ReportNameService : IReportNameService
    {
        private readonly IUnitOfWork _uow;
        private readonly IReportService _reportService;
        private readonly IReportDefinitionService _reportDefinitionService;

        public ReportNameService(
            IUnitOfWork uow,
            IReportService reportService,
            IReportDefinitionService reportDefinitionService)
        {
            _uow = uow;
            _reportService = reportService;
            _reportDefinitionService = reportDefinitionService;
        }

        /// <summary>
        /// Turns the report definition's variants into condition views, asks the report service for
        /// the order's item report views that match them, and reads the "BookName" variable from
        /// the first view's RDLC template parsed as XML.
        /// </summary>
        public async Task<string> GetReportTemplateNameFromReportByOrderAsync(int reportDefinitionId, int serviceOrderId)
        {
            var reportDefinition = await _reportDefinitionService.GetGenerateReportViewAsync(reportDefinitionId);
            var reportVariantConditionViews = reportDefinition.ReportVariants.ToReportVariantConditionView().ToList();
            var serviceOrderItemReportViews = await _reportService.GetServiceOrderItemReportViewsByOrderAsync(reportVariantConditionViews, serviceOrderId);
            var serviceOrderItemRdlc = serviceOrderItemReportViews.FirstOrDefault();
            // The null-conditional chain makes the method return null when no item report view is
            // found, which the compose methods treat as a missing template.
            var xmlDocument = serviceOrderItemRdlc?.RdlcTemplate.CreateXmlDocument();

            return xmlDocument?.GetVariableValue("Variable", "BookName");
        }

        /// <summary>
        /// Same steps as the by-order lookup but for a single item, reading the "FileName" variable
        /// instead of "BookName".
        /// </summary>
        public async Task<string> GetReportTemplateNameFromReportByItemAsync(int reportDefinitionId, int serviceOrderItemId)
        {
            var reportDefinition = await _reportDefinitionService.GetGenerateReportViewAsync(reportDefinitionId);

            var reportVariantConditionViews = reportDefinition.ReportVariants.ToReportVariantConditionView().ToList();

            var serviceOrderItemReportViews = await _reportService.GetServiceOrderItemReportViewsByItemsAsync(reportVariantConditionViews, new[] { serviceOrderItemId });
            var serviceOrderItemRdlc = serviceOrderItemReportViews.FirstOrDefault();
            var xmlDocument = serviceOrderItemRdlc?.RdlcTemplate.CreateXmlDocument();

            return xmlDocument?.GetVariableValue("Variable", "FileName");
        }

        public async Task<(string filename, string bookName, string fileNameWithoutExtension)> ComposeOrderReportFileNameAsync(int reportDefinitionId, int serviceOrderId)
        {
            var reportDefinition = await _reportDefinitionService.GetGenerateReportViewAsync(reportDefinitionId);
            var bookNameTemplate = await GetReportTemplateNameFromReportByOrderAsync(reportDefinitionId, serviceOrderId);

            // Falls back to the book name template stored for the definition when the RDLC gives
            // none or only whitespace.
            if(bookNameTemplate.IsNullOrWhiteSpace())
            {
                bookNameTemplate = await _uow.ReportVariableValueRepository.GetBookNameTemplateAsync(reportDefinition.Id);
            }

            var orderView = await _uow.ServiceOrderRepository.GetOrderVariableReportViewAsync(serviceOrderId);
            // Default name passed with the template; with no ReportName and custom order number
            // 1042 it is "Report 1042", and it is also returned unchanged as the third tuple part.
            var fileNameWithoutExtension = $"{reportDefinition.ReportName ?? "Report"} {orderView.CustomOrderNumber}";
            var (filename, bookName) = ReportFileUtil.ComposeFileName(bookNameTemplate, reportDefinition, fileNameWithoutExtension, JObject.FromObject(orderView));

            return (filename, bookName, fileNameWithoutExtension);
        }

        public async Task<(string filename, string bookName, string fileNameWithoutExtension)> ComposeOrderItemReportFileNameAsync(
            int reportDefinitionId,
            ItemVariableReportView variableView)
        {
            var reportDefinition = await _reportDefinitionService.GetGenerateReportViewAsync(reportDefinitionId);
            var fileNameTemplate = await GetReportTemplateNameFromReportByItemAsync(reportDefinitionId, variableView.ServiceOrderItemId);

            // Same fallback as for orders, but to the stored file name template.
            if (fileNameTemplate.IsNullOrWhiteSpace())
            {
                fileNameTemplate = await _uow.ReportVariableValueRepository.GetFilenameTemplateAsync(reportDefinition.Id);
            }

            // Default name built from the report name and the full item number formed from the
            // order's custom number and the item number.
            var fileNameWithoutExtension = $"{reportDefinition.ReportName ?? "Report"} {ServiceOrderUtil.ServiceOrderItemFullNumber(variableView.CustomOrderNumber, variableView.OrderItemNumber)}";
            var (filename, bookName) = ReportFileUtil.ComposeFileName(fileNameTemplate, reportDefinition, fileNameWithoutExtension, JObject.FromObject(variableView));

            return (filename, bookName, fileNameWithoutExtension);
        }

        /// <summary>
        /// Returns the given name as file name, book name and name without extension alike; the
        /// order and item ids are not read.
        /// </summary>
        public (string filename, string bookName, string fileNameWithoutExtension) ComposeUploadFileName(int serviceOrderId, int? serviceOrderItemId, string fileName)
        {
            return (fileName, fileName, fileName);
        }
    }
}
