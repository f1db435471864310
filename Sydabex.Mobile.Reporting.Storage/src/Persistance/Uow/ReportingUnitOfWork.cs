/*
 * Gives reporting code one access point to the database in two ways: raw SQL through Dapper on the
 * connection of the injected ReportingDbContext, and typed repositories for report and
 * service-order entities. Each Dapper call runs with a 500-second command timeout and maps rows by
 * column name. Repositories come from the static DependencyResolver on first use and are cached in
 * this instance's fields. CompleteAsync saves the context's pending changes, and Dispose releases
 * the context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entity;
using Sydabex.Core.DependencyInjection;
using Sydabex.Mobile.Reporting.Storage.Repositories.Base;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using Sydabex.Mobile.Reporting.Domain.Models.Reports;
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Sydabex.Mobile.Reporting.Domain.Models.Companies;

namespace Sydabex.Mobile.Reporting.Storage.Persistance.Uow
{
    internal sealed class ReportingUnitOfWork : IReportingUnitOfWork
    {
        /// <summary>
        /// The one context used by every raw query and by CompleteAsync; disposing this unit of
        /// work disposes it.
        /// </summary>
        private readonly ReportingDbContext _context;
        /// <summary>
        /// Repository caches stay null until their property is first read.
        /// </summary>
        private IBaseReportingRepository<ReportVariant> _reportVariantRepository;
        private IBaseReportingRepository<ReportDefinition> _reportDefinitionRepository;
        private IBaseReportingRepository<ReportVariableValue> _reportVariableValueRepository;
        private IBaseReportingRepository<ServiceOrderTask> _serviceOrderTaskRepository;
        private IBaseReportingRepository<ServiceOrderItemPart> _serviceOrderItemPartRepository;
        private IBaseReportingRepository<Certification> _certificationRepository;
        private IBaseReportingRepository<ServiceOrderItemTask> _serviceOrderItemTaskRepository;
        private IBaseReportingRepository<ServiceOrder> _serviceOrderRepository;
        private IBaseReportingRepository<ServiceOrderItem> _serviceOrderItemRepository;

        public ReportingUnitOfWork(ReportingDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Resolves by interface only, so the entity must derive from BaseEntity&lt;int&gt; to fit
        /// the repository contract.
        /// </summary>
        private static IBaseReportingRepository<TEntity> GenericRepository<TEntity>() where TEntity : BaseEntity<int>
        {
            return DependencyResolver.Resolve<IBaseReportingRepository<TEntity>>();
        }

        /// <summary>
        /// Dapper's commandTimeout is in seconds, so a report query may run for over eight minutes
        /// before it fails.
        /// </summary>
        public async Task<List<T>> QueryAsync<T>(string sql, object param = null) where T : class
        {
            return (await _context.Connection.QueryAsync<T>(sql, param, commandTimeout: 500)).ToList();
        }
        /// <summary>
        /// Dapper's QueryFirstAsync throws when the query returns no rows, unlike QueryIdAsync
        /// below.
        /// </summary>
        public async Task<T> QueryFirstAsync<T>(string sql, object param = null) where T : class
        {
            return await _context.Connection.QueryFirstAsync<T>(sql, param, commandTimeout: 500);
        }

        /// <summary>
        /// Only an Id column is read from each row; a row without a column named Id yields 0 for
        /// that entry.
        /// </summary>
        public async Task<int[]> QueryIdsAsync(string sql, object param = null)
        {
            return (await _context.Connection.QueryAsync<BaseEntity<int>>(sql, param, commandTimeout: 500)).Select(item => item.Id).ToArray();
        }

        /// <summary>
        /// Returns 0 both for an empty result and for a null row, so callers cannot tell that apart
        /// from a real Id of 0.
        /// </summary>
        public async Task<int> QueryIdAsync(string sql, object param = null)
        {
            return (await _context.Connection.QueryFirstOrDefaultAsync<BaseEntity<int>>(sql, param, commandTimeout: 500))?.Id ?? 0;
        }

        /// <summary>
        /// Returns the number of state entries written by SaveChangesAsync; raw SQL run above is
        /// not counted here.
        /// </summary>
        public async Task<int> CompleteAsync()
        {
            return await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Each getter resolves once, caches the result in its field, and returns the same instance
        /// on later reads.
        /// </summary>
        public IBaseReportingRepository<ReportVariant> ReportVariantRepository => _reportVariantRepository ?? (_reportVariantRepository = GenericRepository<ReportVariant>());
        public IBaseReportingRepository<ReportDefinition> ReportDefinitionRepository => _reportDefinitionRepository ?? (_reportDefinitionRepository = GenericRepository<ReportDefinition>());
        public IBaseReportingRepository<ReportVariableValue> ReportVariableValueRepository => _reportVariableValueRepository ?? (_reportVariableValueRepository = GenericRepository<ReportVariableValue>());
        public IBaseReportingRepository<ServiceOrderTask> ServiceOrderTaskRepository => _serviceOrderTaskRepository ?? (_serviceOrderTaskRepository = GenericRepository<ServiceOrderTask>());
        public IBaseReportingRepository<ServiceOrderItemPart> ServiceOrderItemPartRepository => _serviceOrderItemPartRepository ?? (_serviceOrderItemPartRepository = GenericRepository<ServiceOrderItemPart>());
        public IBaseReportingRepository<Certification> CertificationRepository => _certificationRepository ?? (_certificationRepository = GenericRepository<Certification>());
        public IBaseReportingRepository<ServiceOrderItemTask> ServiceOrderItemTaskRepository => _serviceOrderItemTaskRepository ?? (_serviceOrderItemTaskRepository = GenericRepository<ServiceOrderItemTask>());
        public IBaseReportingRepository<ServiceOrder> ServiceOrderRepository => _serviceOrderRepository ?? (_serviceOrderRepository = GenericRepository<ServiceOrder>());
        public IBaseReportingRepository<ServiceOrderItem> ServiceOrderItemRepository => _serviceOrderItemRepository ?? (_serviceOrderItemRepository = GenericRepository<ServiceOrderItem>());

        /// <summary>
        /// The null-conditional call lets Dispose run without throwing even if no context was
        /// supplied.
        /// </summary>
        public void Dispose()
        {
            _context?.Dispose();
        }
    }
}
