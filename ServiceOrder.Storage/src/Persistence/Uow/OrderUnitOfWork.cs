/*
 * Gives callers one object for saving, raw querying and transactions against a single
 * OrderDbContext, plus a lazily built set of repositories. Writes go through Entity Framework's
 * change tracking and are flushed by CompleteAsync. The Query and StoredProcedure methods send SQL
 * straight through Dapper on the context's connection. BeginTransaction opens a transaction on the
 * context, so callers who need several saves to succeed or fail together start it before calling
 * CompleteAsync. Each repository property resolves its interface from the static
 * DependencyResolver on first use and keeps that instance in a private field for the life of this
 * unit of work.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Entity;
using ServiceOrderCommon.Domain.Models.Measurements;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Agreements.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Areas.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Assets.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Catalog.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Clients.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Companies.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Orders.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Schedules.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Services.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Settings.Interfaces;
using ServiceOrderCommon.Storage.Repositories.Tools.Interfaces;
using ServiceOrder.Storage.Persistence.Contexts;
using System.Collections.Generic;
using System.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Threading.Tasks;
using Dapper;
using System.Linq;

namespace ServiceOrder.Storage.Persistence.Uow
{
    /// <summary>
    /// Unit of work to interact with database
    /// </summary>
    public class OrderUnitOfWork : IOrderUnitOfWork
    {
        /// <summary>
        /// The one context shared by every method here; all saving, Dapper queries and transactions
        /// run against it or its connection.
        /// </summary>
        private readonly OrderDbContext _context;

        /// <summary>
        /// The context is supplied from outside and no code in this class creates or disposes it,
        /// so its lifetime is whatever the caller or container gives it.
        /// </summary>
        public OrderUnitOfWork(OrderDbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Flushes every pending change tracked by the context and returns the count
        /// SaveChangesAsync reports, for example 3 after adding one new order with two new items
        /// and nothing else. Rows written through the Dapper methods here bypass the change
        /// tracker, so they are not part of this count.
        /// </summary>
        public async Task<int> CompleteAsync(bool enableEntityLogging = true)
        {
            return await _context.SaveChangesAsync();
        }

        public async Task<List<T>> QueryAsync<T>(string sql, object param = null)
        {
            // ToList turns Dapper's IEnumerable into the List the signature promises; Dapper
            // receives only sql and param here, with no IDbTransaction argument.
            return (await _context.Connection.QueryAsync<T>(sql, param)).ToList();
        }

        /// <summary>
        /// Synchronous form that blocks the calling thread until the result arrives; rows after the
        /// first are ignored and no rows returns default(T), which is null for classes and 0 for
        /// int.
        /// </summary>
        public T QueryFirstOrDefault<T>(string sql, object param = null)
        {
            return _context.Connection.QueryFirstOrDefault<T>(sql, param);
        }

        /// <summary>
        /// Async counterpart of QueryFirstOrDefault with the same first-row and default(T) rules,
        /// so a scalar query typed as int yields 0 rather than an exception when it returns no row.
        /// </summary>
        public async Task<T> QueryFirstOrDefaultAsync<T>(string sql, object param = null)
        {
            return await _context.Connection.QueryFirstOrDefaultAsync<T>(sql, param);
        }

        /// <summary>
        /// Runs the named stored procedure through Dapper on the context's connection.
        /// </summary>
        public async Task<List<T>> StoredProcedureAsync<T>(string name, object param = null)
        {
            // commandType makes Dapper treat name as a procedure name instead of SQL text, and
            // param's members become the procedure's arguments; rows map to T by column name and
            // an empty result gives an empty list.
            return (await _context.Connection.QueryAsync<T>(name, param, commandType: CommandType.StoredProcedure)).ToList();
        }

        /// <summary>
        /// Starts the transaction on the context, so CompleteAsync writes inside it until the caller
        /// commits or rolls back.
        /// </summary>
        public IDbTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted)
        {
            // GetDbTransaction unwraps Entity Framework's transaction to the ADO.NET
            // IDbTransaction, so callers can Commit or Rollback without referencing Entity
            // Framework types; ReadCommitted applies unless another level is passed.
            return _context.Database.BeginTransaction(isolationLevel).GetDbTransaction();
        }

        #region Repositories

        /// <summary>
        /// Resolves a dedicated repository interface from the static DependencyResolver; the as
        /// cast means a resolved object that is not a TRepository gives null rather than an
        /// InvalidCastException.
        /// </summary>
        private static TRepository Repository<TRepository>() where TRepository : class
        {
            // Resolution does not pass _context along, so whether the repository writes through
            // this same context, and thus whether CompleteAsync saves its changes, depends on the
            // resolver's registrations rather than on this class.
            return DependencyResolver.Resolve(typeof(TRepository)) as TRepository;
        }

        /// <summary>
        /// Serves entities that have no dedicated repository interface by resolving the closed
        /// generic IBaseOrderRepository for that exact entity type; the constraint limits TEntity
        /// to subclasses of BaseEntity&lt;int&gt;.
        /// </summary>
        private static IBaseOrderRepository<TEntity> GenericRepository<TEntity>() where TEntity : BaseEntity<int>
        {
            return DependencyResolver.Resolve(typeof(IBaseOrderRepository<TEntity>)) as IBaseOrderRepository<TEntity>;
        }

        /// <summary>
        /// Every property below follows one pattern: the first read resolves the repository and
        /// stores it in its backing field, and later reads return the stored instance. If
        /// resolution gives null, the field stays null and the next read tries again.
        /// </summary>
        private IServiceAgreementRepository _serviceAgreementRepository;
        public IServiceAgreementRepository ServiceAgreementRepository =>
            _serviceAgreementRepository ?? (_serviceAgreementRepository = Repository<IServiceAgreementRepository>());

        private IServiceAgreementItemRepository _serviceAgreementItemRepository;
        public IServiceAgreementItemRepository ServiceAgreementItemRepository =>
            _serviceAgreementItemRepository ?? (_serviceAgreementItemRepository = Repository<IServiceAgreementItemRepository>());

        private IAssetRepository _assetRepository;
        public IAssetRepository AssetRepository =>
            _assetRepository ?? (_assetRepository = Repository<IAssetRepository>());

        private IAssetVendorRepository _assetVendorRepository;
        public IAssetVendorRepository AssetVendorRepository =>
            _assetVendorRepository ?? (_assetVendorRepository = Repository<IAssetVendorRepository>());

        private IAssetAttributeRepository _assetAttributeRepository;
        public IAssetAttributeRepository AssetAttributeRepository =>
            _assetAttributeRepository ?? (_assetAttributeRepository = Repository<IAssetAttributeRepository>());

        private IAssetServiceScheduleRepository _assetServiceScheduleRepository;
        public IAssetServiceScheduleRepository AssetServiceScheduleRepository =>
            _assetServiceScheduleRepository ?? (_assetServiceScheduleRepository = Repository<IAssetServiceScheduleRepository>());

        private IServiceOrderAssignmentRepository _serviceOrderAssignmentRepository;
        public IServiceOrderAssignmentRepository ServiceOrderAssignmentRepository =>
            _serviceOrderAssignmentRepository ?? (_serviceOrderAssignmentRepository = Repository<IServiceOrderAssignmentRepository>());

        private IServiceOrderItemRepository _serviceOrderItemRepository;
        public IServiceOrderItemRepository ServiceOrderItemRepository =>
            _serviceOrderItemRepository ?? (_serviceOrderItemRepository = Repository<IServiceOrderItemRepository>());

        private IServiceOrderItemTaskRepository _serviceOrderItemTaskRepository;
        public IServiceOrderItemTaskRepository ServiceOrderItemTaskRepository =>
            _serviceOrderItemTaskRepository ?? (_serviceOrderItemTaskRepository = Repository<IServiceOrderItemTaskRepository>());

        private IServiceOrderItemStatusRepository _serviceOrderItemStatusRepository;
        public IServiceOrderItemStatusRepository ServiceOrderItemStatusRepository =>
            _serviceOrderItemStatusRepository ?? (_serviceOrderItemStatusRepository = Repository<IServiceOrderItemStatusRepository>());

        private IServiceOrderItemStatusHistoryRepository _serviceOrderItemStatusHistoryRepository;
        public IServiceOrderItemStatusHistoryRepository ServiceOrderItemStatusHistoryRepository =>
            _serviceOrderItemStatusHistoryRepository ?? (_serviceOrderItemStatusHistoryRepository = Repository<IServiceOrderItemStatusHistoryRepository>());

        /// <summary>
        /// Notes have no dedicated interface, so this property goes through GenericRepository and
        /// exposes only the members of IBaseOrderRepository&lt;ServiceOrderNote&gt;.
        /// </summary>
        private IBaseOrderRepository<ServiceOrderNote> _serviceOrderNoteRepository;
        public IBaseOrderRepository<ServiceOrderNote> ServiceOrderNoteRepository =>
            _serviceOrderNoteRepository ?? (_serviceOrderNoteRepository = GenericRepository<ServiceOrderNote>());

        private IServiceOrderRepository _serviceOrderRepository;
        public IServiceOrderRepository ServiceOrderRepository =>
            _serviceOrderRepository ?? (_serviceOrderRepository = Repository<IServiceOrderRepository>());

        private IAssetServiceRecordRepository _assetServiceRecordRepository;
        public IAssetServiceRecordRepository AssetServiceRecordRepository =>
            _assetServiceRecordRepository ?? (_assetServiceRecordRepository = Repository<IAssetServiceRecordRepository>());

        private ICategoryRepository _categoryRepository;
        public ICategoryRepository CategoryRepository =>
            _categoryRepository ?? (_categoryRepository = Repository<ICategoryRepository>());

        private ISegmentEmployeeRepository _segmentEmployeeRepository;
        public ISegmentEmployeeRepository SegmentEmployeeRepository =>
            _segmentEmployeeRepository ?? (_segmentEmployeeRepository = Repository<ISegmentEmployeeRepository>());

        private IServiceScheduleRepository _serviceScheduleRepository;
        public IServiceScheduleRepository ServiceScheduleRepository =>
            _serviceScheduleRepository ?? (_serviceScheduleRepository = Repository<IServiceScheduleRepository>());

        private IServiceScheduleOptionRepository _serviceScheduleOptionRepository;
        public IServiceScheduleOptionRepository ServiceScheduleOptionRepository =>
            _serviceScheduleOptionRepository ?? (_serviceScheduleOptionRepository = Repository<IServiceScheduleOptionRepository>());

        private IServiceScheduleSegmentRepository _serviceScheduleSegmentRepository;
        public IServiceScheduleSegmentRepository ServiceScheduleSegmentRepository =>
            _serviceScheduleSegmentRepository ?? (_serviceScheduleSegmentRepository = Repository<IServiceScheduleSegmentRepository>());

        private IServiceOrderItemFieldRepository _serviceOrderItemFieldRepository;
        public IServiceOrderItemFieldRepository ServiceOrderItemFieldRepository =>
            _serviceOrderItemFieldRepository ?? (_serviceOrderItemFieldRepository = Repository<IServiceOrderItemFieldRepository>());

        private IServiceOrderItemPartRepository _serviceOrderItemPartRepository;
        public IServiceOrderItemPartRepository ServiceOrderItemPartRepository =>
            _serviceOrderItemPartRepository ?? (_serviceOrderItemPartRepository = Repository<IServiceOrderItemPartRepository>());

        private IServiceOrderTaskRepository _serviceOrderTaskRepository;
        public IServiceOrderTaskRepository ServiceOrderTaskRepository =>
            _serviceOrderTaskRepository ?? (_serviceOrderTaskRepository = Repository<IServiceOrderTaskRepository>());

        /// <summary>
        /// Measurement batches likewise use the generic repository, closed over MeasurementBatch.
        /// </summary>
        private IBaseOrderRepository<MeasurementBatch> _measurementBatchRepository;
        public IBaseOrderRepository<MeasurementBatch> MeasurementBatchRepository =>
            _measurementBatchRepository ?? (_measurementBatchRepository = GenericRepository<MeasurementBatch>());

        private ISettingRepository _settingRepository;
        public ISettingRepository SettingRepository =>
            _settingRepository ?? (_settingRepository = Repository<ISettingRepository>());

        private IClientVendorRepository _clientVendorRepository;
        public IClientVendorRepository ClientVendorRepository =>
            _clientVendorRepository ?? (_clientVendorRepository = Repository<IClientVendorRepository>());

        private IClientVendorSiteRepository _clientVendorSiteRepository;
        public IClientVendorSiteRepository ClientVendorSiteRepository =>
            _clientVendorSiteRepository ?? (_clientVendorSiteRepository = Repository<IClientVendorSiteRepository>());

        private IServiceContractRepository _serviceContractRepository;
        public IServiceContractRepository ServiceContractRepository =>
            _serviceContractRepository ?? (_serviceContractRepository = Repository<IServiceContractRepository>());

        private IServiceTypeRepository _serviceTypeRepository;
        public IServiceTypeRepository ServiceTypeRepository =>
            _serviceTypeRepository ?? (_serviceTypeRepository = Repository<IServiceTypeRepository>());

        private IServiceTaskRepository _serviceTaskRepository;
        public IServiceTaskRepository ServiceTaskRepository =>
            _serviceTaskRepository ?? (_serviceTaskRepository = Repository<IServiceTaskRepository>());

        private IServicePricingRepository _servicePricingRepository;
        public IServicePricingRepository ServicePricingRepository =>
            _servicePricingRepository ?? (_servicePricingRepository = Repository<IServicePricingRepository>());

        private IServiceTaskPriceRepository _serviceTaskPriceRepository;
        public IServiceTaskPriceRepository ServiceTaskPriceRepository =>
            _serviceTaskPriceRepository ?? (_serviceTaskPriceRepository = Repository<IServiceTaskPriceRepository>());

        private IServiceTaskPriceAttributeRepository _serviceTaskPriceAttributeRepository;
        public IServiceTaskPriceAttributeRepository ServiceTaskPriceAttributeRepository =>
            _serviceTaskPriceAttributeRepository ?? (_serviceTaskPriceAttributeRepository = Repository<IServiceTaskPriceAttributeRepository>());

        private IAddressRepository _addressRepository;
        public IAddressRepository AddressRepository =>
            _addressRepository ?? (_addressRepository = Repository<IAddressRepository>());

        private ICompanyRepository _companyRepository;
        public ICompanyRepository CompanyRepository =>
            _companyRepository ?? (_companyRepository = Repository<ICompanyRepository>());

        private ISiteRepository _siteRepository;
        public ISiteRepository SiteRepository =>
            _siteRepository ?? (_siteRepository = Repository<ISiteRepository>());

        private IEmployeeRepository _employeeRepository;
        public IEmployeeRepository EmployeeRepository =>
            _employeeRepository ?? (_employeeRepository = Repository<IEmployeeRepository>());

        private IServiceProviderRepository _serviceProviderRepository;
        public IServiceProviderRepository ServiceProviderRepository =>
            _serviceProviderRepository ?? (_serviceProviderRepository = Repository<IServiceProviderRepository>());

        private IToolServiceRecordRepository _toolServiceRecordRepository;
        public IToolServiceRecordRepository ToolServiceRecordRepository =>
            _toolServiceRecordRepository ?? (_toolServiceRecordRepository = Repository<IToolServiceRecordRepository>());

        private IClientAreaRepository _clientAreaRepository;
        public IClientAreaRepository ClientAreaRepository =>
            _clientAreaRepository ?? (_clientAreaRepository = Repository<IClientAreaRepository>());

        private IAreaRepository _areaRepository;
        public IAreaRepository AreaRepository =>
            _areaRepository ?? (_areaRepository = Repository<IAreaRepository>());

        private IServiceLevelRepository _serviceLevelRepository;
        public IServiceLevelRepository ServiceLevelRepository =>
            _serviceLevelRepository ?? (_serviceLevelRepository = Repository<IServiceLevelRepository>());

        private IServiceOptionRepository _serviceOptionRepository;
        public IServiceOptionRepository ServiceOptionRepository =>
            _serviceOptionRepository ?? (_serviceOptionRepository = Repository<IServiceOptionRepository>());

        private IServiceGroupRepository _serviceGroupRepository;
        public IServiceGroupRepository ServiceGroupRepository =>
            _serviceGroupRepository ?? (_serviceGroupRepository = Repository<IServiceGroupRepository>());

        /// <summary>
        /// Last of the cached repositories; adding another means importing its interface, adding a
        /// backing field and a property in this same pattern, and making sure the resolver can
        /// produce it.
        /// </summary>
        private IAssetSystemComponentRepository _assetSystemComponentRepository;
        public IAssetSystemComponentRepository AssetSystemComponentRepository =>
            _assetSystemComponentRepository ?? (_assetSystemComponentRepository = Repository<IAssetSystemComponentRepository>());

        #endregion
    }
}
