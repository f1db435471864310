/*
 * Builds the report models for service orders and their items by querying the report repository
 * and, where needed, reshaping the returned views. Most methods pass ids straight to one
 * repository call and either return the result or map it with OrderReportUtil or SydabexMapper.
 * The task-report and summary-report methods chain two or three repository calls, each later query
 * using values taken from an earlier result. The only state is the repository handed in through
 * the constructor.
 */
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Utils;
using Sydabex.Mobile.Reporting.Service.Services.Interface;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using Sydabex.Mobile.Reporting.Service.Utils;
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Reporting.Service.Services
{
    internal sealed class OrderService : IOrderService
    {
        private readonly IReportRepository _reportRepository;
        public OrderService(IReportRepository reportRepository)
        {
            _reportRepository = reportRepository;
        }

        /// <summary>
        /// Fetches summary views for the given item ids and converts them into item reports; the
        /// by-order method below does the same starting from one order id.
        /// </summary>
        public async Task<List<ServiceOrderItemReport>> GetServiceOrderItemReportsByItemsAsync(int[] serviceOrderItemIds)
        {
            var serviceOrderItemViews = await _reportRepository.GetOrderSummaryViewsByItemsAsync(serviceOrderItemIds);
            return OrderReportUtil.ToServiceOrderItemReports(serviceOrderItemViews);
        }

        public async Task<List<ServiceOrderItemReport>> GetServiceOrderItemReportsByOrderAsync(int serviceOrderId)
        {
            var serviceOrderItemViews = await _reportRepository.GetOrderSummaryViewsByOrderAsync(serviceOrderId);
            return OrderReportUtil.ToServiceOrderItemReports(serviceOrderItemViews);
        }

        /// <summary>
        /// Joins tasks with their field views: the tasks are loaded first, then the fields for
        /// those task ids, and both lists go to OrderReportUtil to assemble the task reports.
        /// </summary>
        public async Task<List<ServiceOrderItemTaskReport>> GetServiceOrderItemTaskReportsAsync(int[] serviceOrderItemIds)
        {
            var itemTasks = await _reportRepository.GetServiceOrderItemTaskReportsByOrderItemsAsync(serviceOrderItemIds);

            List<ServiceOrderItemFieldView> itemFields;

            // With no tasks the field query is skipped, and an empty list rather than null is
            // handed on, so the assembler always receives two lists.
            if (itemTasks.Empty())
            {
                itemFields = new List<ServiceOrderItemFieldView>();
            }
            else 
            {
                var taskIds = itemTasks.SelectUniqueAsArray(item => item.Id);
                itemFields = await _reportRepository.GetServiceOrderItemFieldViewsByTasksAsync(taskIds);
            }

            return OrderReportUtil.ToServiceOrderItemTaskReport(itemTasks, itemFields);
        }

        public async Task<List<ServiceOrderItemOptionReport>> GetServiceOrderItemOptionReportsAsync(int[] serviceOrderItemIds)
        {
            return await _reportRepository.GetServiceOrderItemOptionReportsAsync(serviceOrderItemIds);
        }

        /// <summary>
        /// Fills the hour and minute parts of each task report from its TimeSpent value, changing
        /// the repository's objects in place before returning them.
        /// </summary>
        public async Task<List<ServiceOrderTaskReport>> GetServiceOrderTasksAsync(int serviceOrderId)
        {
            var taskReports = await _reportRepository.GetServiceOrderTasksAsync(serviceOrderId);

            foreach (var taskReport in taskReports)
            {
                taskReport.TimeSpentHours = DateUtils.GetHoursFromTimespent(taskReport.TimeSpent);
                taskReport.TimeSpentMinutes = DateUtils.GetMinutesFromTimespent(taskReport.TimeSpent);
            }

            return taskReports;
        }

        /// <summary>
        /// Maps the assignee views to report models as a whole list in one mapper call.
        /// </summary>
        public async Task<List<ServiceOrderAssigneeReport>> GetServiceOrderAssigneesAsync(int serviceOrderId)
        {
            var serviceOrderAssigneeViews = await _reportRepository.GetServiceOrderAssigneeViewsAsync(serviceOrderId);

            return SydabexMapper.ToModel<System.Collections.Generic.List<ServiceOrderAssigneeReport>>(serviceOrderAssigneeViews);
        }

        /// <summary>
        /// Fills one order report in two stages: order and employee data first, then the addresses
        /// for the order, its vendor site and its vendor company.
        /// </summary>
        public async Task<ServiceOrderReport> GetServiceOrderSummaryReportAsync(int serviceOrderId)
        {
            var orderReport = new ServiceOrderReport();
            var orderView = await _reportRepository.GetServiceOrderReportViewAsync(serviceOrderId);

            var employeeViews = await GetEmployeeViewsAsync(orderView);
            OrderReportUtil.UpdateOrderProps(orderReport, orderView, employeeViews);

            // Reads VendorSiteId and VendorCompanyId from the report, so this must run after
            // UpdateOrderProps, the only step before it that writes to the new report.
            var addressViews = await _reportRepository.GetAddressesAsync(serviceOrderId, orderReport.VendorSiteId, orderReport.VendorCompanyId);
            OrderReportUtil.UpdateAddresses(orderReport, addressViews);

            return orderReport;
        }

        /// <summary>
        /// Gathers the employee ids referenced by the order view and resolves their names in one
        /// repository call.
        /// </summary>
        private async Task<List<Sydabex.Core.Lib.EmployeeNameView>> GetEmployeeViewsAsync(ServiceOrderReportView orderReportView)
        {
            var employeeIds = orderReportView.GetEmployeIds();
            return await _reportRepository.GetEmployeeNameViewAsync(employeeIds);
        }

        public async Task<List<ServiceOrderChargeReport>> GetServiceOrderChargesAsync(int serviceOrderId)
        {
            return await _reportRepository.GetServiceOrderChargesAsync(serviceOrderId);
        }

        public async Task<List<CompanyCertificationReport>> GetCompanyCertificationReportsAsync(int companyId)
        {
            var companyCertificationViews = await _reportRepository.GetCompanyCertificationReportsAsync(companyId);

            // Returns early with an empty list when the company has no certifications.
            if(companyCertificationViews.Empty())
            {
                return new List<CompanyCertificationReport>();
            }

            // Each view is mapped on its own into a ConcurrentBag; a bag keeps no insertion order,
            // so the returned list need not follow the repository's order.
            var reports = new ConcurrentBag<CompanyCertificationReport>();
            companyCertificationViews.ForEach(async view =>
            {
                var report = SydabexMapper.ToModel<CompanyCertificationReport>(view);
                reports.Add(report);
            });

            return reports.ToList();
        }

        public async Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderItemsAsync(int[] serviceOrderItemIds)
        {
            return await _reportRepository.GetServiceOrderItemFieldsByOrderItemsAsync(serviceOrderItemIds);
        }

        public async Task<List<ServiceOrderItemFieldReport>> GetServiceOrderItemFieldsByOrderAsync(int serviceOrderId)
        {
            return await _reportRepository.GetServiceOrderItemFieldsByOrderAsync(serviceOrderId);
        }

        /// <summary>
        /// Loads status history views for the items and maps the whole list to report models, as
        /// the note method below does for one order.
        /// </summary>
        public async Task<List<ServiceOrderItemStatusHistoryReport>> GetServiceOrderItemStatusHistoriesAsync(int[] serviceOrderItemIds)
        {
            var serviceOrderItemStatusHistories = await _reportRepository.GetServiceOrderItemStatusHistoryViewsAsync(serviceOrderItemIds);
            return SydabexMapper.ToModel<List<ServiceOrderItemStatusHistoryReport>>(serviceOrderItemStatusHistories);
        }

        public async Task<List<ServiceOrderNoteReport>> GetServiceOrderNotesAsync(int serviceOrderId)
        {
            var orderNoteViews = await _reportRepository.GetServiceOrderNotesAsync(serviceOrderId);
            return Sydabex.Core.Helpers.SydabexMapper.ToModel<List<ServiceOrderNoteReport>>(orderNoteViews);
        }
    }
}
