/*
 * Declares the reporting unit of work, which combines queries written as SQL strings, a commit
 * call and generic repositories for nine reporting entity types.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Sydabex.Mobile.Reporting.Domain.Models.Companies;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using Sydabex.Mobile.Reporting.Storage.Repositories;
using Sydabex.Mobile.Reporting.Storage.Repositories.Base;
using Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces;
using Sydabex.Report.Datasets;
using Sydabex.Report.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Security.Policy;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;

namespace Sydabex.Mobile.Reporting.Storage.Persistance.Uow
{
    public interface IReportingUnitOfWork
    {
        /// <summary>
        /// Each query pairs SQL text with an optional param object; T must be a reference type, and
        /// QueryFirstAsync yields a single T rather than a list.
        /// </summary>
        Task<List<T>> QueryAsync<T>(string sql, object param = null) where T : class;
        Task<T> QueryFirstAsync<T>(string sql, object param = null) where T : class;
        /// <summary>
        /// The id queries return plain ints instead of mapped classes: an array when many rows are
        /// expected and a single int for one.
        /// </summary>
        Task<int[]> QueryIdsAsync(string sql, object param = null);
        Task<int> QueryIdAsync(string sql, object param = null);

        Task<int> CompleteAsync();

        /// <summary>
        /// Every repository property is typed by the generic base interface, so each entity here
        /// gets the same find, add, remove and query members.
        /// </summary>
        IBaseReportingRepository<ReportVariant> ReportVariantRepository { get; }
        IBaseReportingRepository<ReportDefinition> ReportDefinitionRepository { get; }
        IBaseReportingRepository<ReportVariableValue> ReportVariableValueRepository { get; }
        IBaseReportingRepository<ServiceOrderTask> ServiceOrderTaskRepository { get; }
        IBaseReportingRepository<ServiceOrderItemPart> ServiceOrderItemPartRepository { get; }
        IBaseReportingRepository<Certification> CertificationRepository { get; }
        IBaseReportingRepository<ServiceOrderItemTask> ServiceOrderItemTaskRepository { get; }
        IBaseReportingRepository<ServiceOrder> ServiceOrderRepository { get; }
        IBaseReportingRepository<ServiceOrderItem> ServiceOrderItemRepository { get; }


    }
}
