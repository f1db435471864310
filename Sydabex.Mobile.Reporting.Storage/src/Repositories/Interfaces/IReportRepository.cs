/*
 * Declares the read queries behind report generation, keyed by service order id, service order
 * item ids, report definition id or company id. They return lists of views and reports, ids,
 * template bytes, a filename template and a dictionary of variable values. Many data sets come in
 * pairs, one filtered by a whole order and one by an array of item ids, so a caller can build a
 * report for an entire order or for a chosen subset of items. The int array from
 * GetServiceOrderItemIdsAsync has the shape the by-items methods accept.
 */
using Sydabex.Core.Entities;
using Sydabex.Core.Lib;
using Sydabex.Core.Lib.Models.Attributes;
using Sydabex.Mobile.Reporting.Domain.Models.Companies;
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using Sydabex.Mobile.Reporting.Storage.Repositories.Base;
using Sydabex.Mobile.Reporting.Storage.Views;
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Reports.Views;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Reports;
using Sydabex.Mobile.Reporting.Storage.Repositories;
using Sydabex.Data.Views.Orders;
using ServiceOrderItemFieldView = Sydabex.Report.Views.ServiceOrderItemFieldView;

namespace Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces
{
    public interface IReportRepository
    {
        Task<List<ServiceOrderNoteView>> GetServiceOrderNotesAsync(int serviceOrderId);
        /// <summary>
        /// Takes a report definition as well as the order, so the returned item ids can differ
        /// between definitions for the same order.
        /// </summary>
        Task<int[]> GetServiceOrderItemIdsAsync(int serviceOrderId, int reportDefinitionId);
        Task<int> GetAssetIdByServiceOrderItemAsync(int serviceOrderItemId);
        Task<List<CompanyCertificationReportView>> GetCompanyCertificationReportsAsync(int companyId);
        Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderAsync(int serviceOrderId);
        Task<List<MeasurementFieldReport>> GetMeasurementFieldsByOrderItemsAsync(int[] serviceOrderItemIds);
        Task<List<ServiceOrderChargeReport>> GetServiceOrderChargesAsync(int serviceOrderId);
        Task<List<ServiceOrderTaskReport>> GetServiceOrderTasksAsync(int serviceOrderId);
        Task<List<AddressView>> GetAddressesAsync(int serviceOrderId, int siteId, int companyId);
        Task<ServiceOrderReportView> GetServiceOrderReportViewAsync(int serviceOrderId);
        /// <summary>
        /// Returns the values as a string-keyed dictionary of strings rather than as entity
        /// objects.
        /// </summary>
        Task<Dictionary<string, string>> GetReportVariableValuesAsync(int reportDefinitionId);
        Task<List<ReportVariantConditionView>> GetReportVariantConditionViewsByDefinitionAsync(int reportDefinitionId);
        /// <summary>
        /// Returns the template as raw bytes rather than a path or stream, and needs the order id
        /// in addition to the definition id.
        /// </summary>
        Task<byte[]> GetFirstRdlcTemplateAsync(int reportDefinitionId, int serviceOrderId);
        Task<ReportDefinition> GetReportDefinitionAsync(int reportDefinitionId);
        /// <summary>
        /// Asset summaries come as a list for a definition and order pair, and as a single view for
        /// one item below.
        /// </summary>
        Task<List<AssetSummaryView>> GetAssetSummaryViewsAsync(int reportDefinitionId, int serviceOrderId);
        Task<List<AssetAttributeReportView>> GetAssetAttributeReportViewsByItemAsync(int serviceOrderItemId);
        Task<List<AssetAttributeReportView>> GetAssetAttributeReportViewsByOrderAsync(int serviceOrderId);
        Task<AssetSummaryView> GetAssetSummaryViewAsync(int serviceOrderItemId);
        /// <summary>
        /// Marked Obsolete, so callers get a build warning; GetServiceOrderItemIdsAsync returns the
        /// same int array shape but also filters by report definition.
        /// </summary>
        [Obsolete]
        Task<int[]> GetOrderItemIdsByOrderAsync(int serviceOrderId);
        Task<List<ServiceOrderItemChannelView>> GetServiceOrderItemChannelViewsByItemsAsync(int[] serviceOrderItemIds);
        Task<List<ServiceOrderItemChannelView>> GetServiceOrderItemChannelViewsByOrderAsync(int serviceOrderId);
        /// <summary>
        /// Takes an IEnumerable rather than an array, unlike the other batch lookups, so any
        /// sequence of employee ids can be passed.
        /// </summary>
        Task<List<EmployeeNameView>> GetEmployeeNameViewAsync(IEnumerable<int> employeeIds);
        Task<List<OrderSummaryView>> GetOrderSummaryViewsByOrderAsync(int serviceOrderId);
        Task<List<OrderSummaryView>> GetOrderSummaryViewsByItemsAsync(int[] serviceOrderItemIds);
        Task<List<ReferenceStandardReport>> GetReferenceStandardsByItemsAsync(int[] serviceOrderItemIds);
        Task<List<ReferenceStandardReport>> GetReferenceStandardsByOrderAsync(int serviceOrderId);
        Task<int[]> GetReferenceStandardToolIdsByItemsAsync(int[] serviceOrderItemIds);
        Task<List<MeasurementView>> GetMeasurementViewsByItemsAsync(int[] serviceOrderItemIds);
        Task<List<MeasurementView>> GetMeasurementViewsByOrderAsync(int serviceOrderId);
        Task<List<MeasurementConditionFactorView>> GetMeasurementFactorViewsByOrderAsync(int serviceOrderId);
        Task<List<MeasurementConditionFactorView>> GetMeasurementFactorViewsByItemsAsync(int[] serviceOrderItemId);
        Task<List<ServiceOrderItemTaskReport>> GetServiceOrderItemTaskReportsAsync(int[] serviceOrderItemIds);
        Task<List<ServiceOrderItemOptionReport>> GetServiceOrderItemOptionReportsAsync(int[] serviceOrderItemIds);
        Task<List<DocumentView>> GetDocumentReportsAsync(int serviceOrderId, int reportDefinitionId);
        Task<List<ExcelFormView>> GetExcelFormViewsAsync(int[] serviceOrderItemIds);
        Task<List<ServiceOrderAssigneeView>> GetServiceOrderAssigneeViewsAsync(int serviceOrderId);
        Task<ItemVariableReportView> GetOrderItemVariableReportView(int serviceOrderItemId);
        Task<OrderVariableReportView> GetOrderVariableReportViewAsync(int serviceOrderId);
        Task<string> GetFilenameTemplateAsync(int reportDefinitionId);
        Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderItemsAsync(int[] serviceOrderItemIds);
        Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderAsync(int serviceOrderId);
        Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(int[] serviceOrderItemIds);
        Task<List<MeasurementChartView>> GetMeasurementChartViewsAsync(int[] serviceOrderItemIds);
        /// <summary>
        /// Unlike the other chart query, this one is keyed by four separate arrays, namely nominal
        /// values, product ids, service order ids and client vendor ids, rather than by item ids.
        /// </summary>
        Task<List<MeasurementChartView>> GetSimilarMeasurementChartViewsAsync(decimal[] nominals, int[] productIds, int[] serviceOrderIds, int[] clientVendorIds);
        Task<List<ServiceOrderItemTaskReportView>> GetServiceOrderItemTaskReportsByOrderItemsAsync(int[] serviceOrderItemIds);
        /// <summary>
        /// Keyed by service order item task ids rather than item ids, so the task ids have to be
        /// gathered before this call.
        /// </summary>
        Task<List<ServiceOrderItemFieldView>> GetServiceOrderItemFieldViewsByTasksAsync(int[] serviceOrderItemTaskIds);
    }
}
