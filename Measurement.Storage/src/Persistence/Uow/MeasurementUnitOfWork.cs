/*
 * Bundles database work on one MeasurementDbContext: raw SQL and stored procedures through Dapper
 * on the context's own connection, saving EF Core changes through CompleteAsync, explicit
 * transactions, and a long list of repositories. QueryFirstOrDefaultAsync, QueryAsync and
 * QueryFirstAsync read the EF Core transaction that is current on the context, so their SQL joins
 * the same transaction as EF Core saves made between BeginTransaction and the caller's commit or
 * rollback. Repositories are not built here: each property asks the static DependencyResolver on
 * first use and caches the answer for the life of this instance. Work meant to be atomic goes
 * BeginTransaction, then queries, repository work and CompleteAsync, then commit or rollback on
 * the returned transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Domain.Models.Attributes;
using MeasurementCommon.Domain.Models.Catalog;
using MeasurementCommon.Domain.Models.Certification;
using MeasurementCommon.Domain.Models.Companies;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Domain.Models.Uncertainties;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Assets.Interfaces;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Clients.Interfaces;
using MeasurementCommon.Storage.Repositories.Companies.Interfaces;
using MeasurementCommon.Storage.Repositories.Factors.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using MeasurementCommon.Storage.Repositories.Orders.Interfaces;
using MeasurementCommon.Storage.Repositories.Parameters.Interfaces;
using MeasurementCommon.Storage.Repositories.Products.Interfaces;
using MeasurementCommon.Storage.Repositories.ServiceCapabilities;
using MeasurementCommon.Storage.Repositories.Settings.Interfaces;
using MeasurementCommon.Storage.Repositories.Standards.Interfaces;
using MeasurementCommon.Storage.Repositories.Tools.Interfaces;
using MeasurementCommon.Storage.Repositories.Uncertainties.Interfaces;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Entity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Measurement.Storage.Persistence.Uow;

public class MeasurementUnitOfWork : IMeasurementUnitOfWork
{
    /// <summary>
    /// The one context behind every query, save and transaction method here. Its connection carries
    /// the Dapper calls, and its Database facade holds the current transaction they pick up.
    /// </summary>
    private readonly MeasurementDbContext _context;

    /// <summary>
    /// The context is supplied from outside and nothing in this class disposes it, so whoever
    /// created it owns its lifetime.
    /// </summary>
    public MeasurementUnitOfWork(MeasurementDbContext context)
    {
        _context = context;
    }

    /// <summary>
    /// Runs the SQL through Dapper on the context's connection and maps the first row to T, or
    /// returns default(T) when no row comes back (null for reference types, 0 for int). The command
    /// joins the EF Core transaction if one is current. Dapper's timeout is in seconds, so the
    /// command may run up to 500 seconds before it is cancelled.
    /// </summary>
    public async Task<T> QueryFirstOrDefaultAsync<T>(string sql, object param)
    {
        return await _context.Connection.QueryFirstOrDefaultAsync<T>(sql, param, CurrentTransaction, commandTimeout: 500);
    }

    public async Task<List<T>> QueryAsync<T>(string sql, object param = null)
    {
        return (await _context.Connection.QueryAsync<T>(sql, param, CurrentTransaction, commandTimeout: 500)).ToList();
    }

    /// <summary>
    /// Treats name as the name of a stored procedure, not as SQL text, by setting
    /// CommandType.StoredProcedure. The result rows come back as a List with the same 500-second
    /// timeout.
    /// </summary>
    public async Task<List<T>> StoredProcedureAsync<T>(string name, object param = null)
    {
        return (await _context.Connection.QueryAsync<T>(name, param, commandType: CommandType.StoredProcedure, commandTimeout: 500)).ToList();
    }

    /// <summary>
    /// Writes all changes the context is tracking in one SaveChangesAsync call and returns the
    /// number of state entries EF Core reports as written; 0 means nothing was pending. Inside a
    /// transaction from BeginTransaction, these writes are not final until the caller commits.
    /// </summary>
    public async Task<int> CompleteAsync(bool enableEntityLogging = true)
    {
        var result = await _context.SaveChangesAsync();

        return result;
    }

    /// <summary>
    /// Unlike QueryFirstOrDefaultAsync, Dapper's QueryFirst throws when the query returns no rows,
    /// so use it only where a row must exist. No commandTimeout is passed, so the command's default
    /// timeout applies instead of 500 seconds.
    /// </summary>
    public async Task<T> QueryFirstAsync<T>(string sql, object param)
    {
        return await _context.Connection.QueryFirstAsync<T>(sql, param, CurrentTransaction);
    }

    /// <summary>
    /// Null when no EF Core transaction is active, and then the Dapper calls that pass it run
    /// without one. Otherwise GetDbTransaction unwraps the ADO.NET DbTransaction, because Dapper
    /// takes an IDbTransaction and not EF Core's wrapper. It is read on every call, so it follows
    /// transactions begun and ended between calls.
    /// </summary>
    private IDbTransaction CurrentTransaction => _context.Database.CurrentTransaction?.GetDbTransaction();

    /// <summary>
    /// EF Core allows only one transaction per context at a time, so calling this again while a
    /// transaction is still current makes EF Core throw instead of nesting.
    /// </summary>
    public IDbTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted)
    {
        // Beginning a transaction needs an open connection. Opening it through EF Core also
        // makes the context leave it open after each query or save, so it stays open while the
        // transaction lives.
        _context.Database.OpenConnection();
        // The transaction is started through EF Core and handed back to the caller, who owns
        // it and must commit or roll it back and then dispose it. EF Core saves and the Dapper
        // calls in this class run inside it while it is current. The caller's commit, rollback
        // and dispose go through EF Core, so the context stops using it once it has ended.
        return new ContextTransaction(_context.Database.BeginTransaction(isolationLevel));
    }

    /// <summary>
    /// Adapter that lets BeginTransaction return a plain IDbTransaction while EF Core's
    /// IDbContextTransaction stays underneath. Connection and IsolationLevel are read from the
    /// underlying DbTransaction on each access. Commit, Rollback and Dispose go to EF Core's
    /// wrapper rather than to the raw transaction.
    /// </summary>
    private sealed class ContextTransaction : IDbTransaction
    {
        private readonly IDbContextTransaction _transaction;

        public ContextTransaction(IDbContextTransaction transaction)
        {
            _transaction = transaction;
        }

        public IDbConnection Connection => _transaction.GetDbTransaction().Connection;

        public IsolationLevel IsolationLevel => _transaction.GetDbTransaction().IsolationLevel;

        public void Commit() => _transaction.Commit();

        public void Rollback() => _transaction.Rollback();

        /// <summary>
        /// Disposing an EF Core transaction that was never committed rolls it back, so a caller
        /// that leaves a using block early loses its uncommitted work.
        /// </summary>
        public void Dispose() => _transaction.Dispose();
    }

    /// <summary>
    /// Helper method to resolve repository instances from DI container.
    /// </summary>
    private TRepository Repository<TRepository>() where TRepository : class
    {
        // The as cast gives null instead of throwing when the resolved object is not a
        // TRepository. The caching property then leaves its field null and resolves again on its
        // next access.
        return DependencyResolver.Resolve(typeof(TRepository)) as TRepository;
    }

    /// <summary>
    /// Helper method to resolve generic repository instances from DI container.
    /// </summary>
    private static IBaseMeasurementRepository<TEntity> GenericRepository<TEntity>() where TEntity : BaseEntity<int>
    {
        // Static because it uses no instance state. The constraint limits TEntity to types derived
        // from BaseEntity<int>, and the typed Resolve call needs no cast.
        return DependencyResolver.Resolve<IBaseMeasurementRepository<TEntity>>();
    }

    /// <summary>
    /// Every repository property follows one pattern. On first access, ??= resolves the repository
    /// and stores it in its private field, and later accesses on this instance return that same
    /// object. Nothing is resolved until a property is read, so constructing the unit of work costs
    /// no container lookups however many properties exist.
    /// </summary>
    public IMeasurementBatchRepository MeasurementBatchRepository => _measurementBatchRepository ??= Repository<IMeasurementBatchRepository>();

    public IMeasurementRepository MeasurementRepository => _measurementRepository ??= Repository<IMeasurementRepository>();

    public IMeasurementSetRepository MeasurementSetRepository => _measurementSetRepository ??= Repository<IMeasurementSetRepository>();


    public IMeasurementPointRepository MeasurementPointRepository => _measurementPointRepository ??= Repository<IMeasurementPointRepository>();

    public IMeasurementPointToleranceRepository MeasurementPointToleranceRepository => _measurementPointToleranceRepository ??= Repository<IMeasurementPointToleranceRepository>();

    public IMeasurementToolRepository MeasurementToolRepository => _measurementToolRepository ??= Repository<IMeasurementToolRepository>();

    public IMeasurementPointToolRangeRepository MeasurementPointToolRangeRepository => _measurementPointToolRangeRepository ??= Repository<IMeasurementPointToolRangeRepository>();

    public IMeasurementConditionRepository MeasurementConditionRepository => _measurementConditionRepository ??= Repository<IMeasurementConditionRepository>();

    public IMeasurementConditionFactorRepository MeasurementConditionFactorRepository => _measurementConditionFactorRepository ??= Repository<IMeasurementConditionFactorRepository>();

    public IEmployeeToolSelectionRepository EmployeeToolSelectionRepository => _employeeToolSelectionRepository ??= Repository<IEmployeeToolSelectionRepository>();

    public IMeasurementFieldRepository MeasurementFieldRepository => _measurementFieldRepository ??= Repository<IMeasurementFieldRepository>();

    public IServiceMeasurementRepository ServiceMeasurementRepository => _serviceMeasurementRepository ??= Repository<IServiceMeasurementRepository>();

    public IServiceParameterRepository ServiceParameterRepository => _serviceParameterRepository ??= Repository<IServiceParameterRepository>();

    public IUncertaintyRepository UncertaintyRepository => _uncertaintyRepository ??= Repository<IUncertaintyRepository>();

    /// <summary>
    /// Entities without their own repository interface, like this one, go through GenericRepository
    /// rather than Repository. They are typed only by IBaseMeasurementRepository&lt;T&gt; for their
    /// entity type.
    /// </summary>
    public IBaseMeasurementRepository<UncertaintyBudget> UncertaintyBudgetRepository => _uncertaintyBudgetRepository ??= GenericRepository<UncertaintyBudget>();

    public IBaseMeasurementRepository<UncertaintyComponent> UncertaintyComponentRepository => _uncertaintyComponentRepository ??= GenericRepository<UncertaintyComponent>();

    public IServiceOrderItemRepository ServiceOrderItemRepository => _serviceOrderItemRepository ??= Repository<IServiceOrderItemRepository>();

    public IBaseMeasurementRepository<ServiceOrderItemTask> ServiceOrderItemTaskRepository => _serviceOrderItemTaskRepository ??= GenericRepository<ServiceOrderItemTask>();

    public IBaseMeasurementRepository<ServiceOrderNote> ServiceOrderNoteRepository => _serviceOrderNoteRepository ??= GenericRepository<ServiceOrderNote>();

    public IStandardRepository StandardRepository => _standardRepository ??= Repository<IStandardRepository>();

    public ISpecificationRepository SpecificationRepository => _specificationRepository ??= Repository<ISpecificationRepository>();

    public IBaseMeasurementRepository<StandardGroup> StandardGroupRepository => _standardGroupRepository ??= GenericRepository<StandardGroup>();

    public IProductRepository ProductRepository => _productRepository ??= Repository<IProductRepository>();

    public IBaseMeasurementRepository<CategoryAttribute> CategoryAttributeRepository => _categoryAttributeRepository ??= GenericRepository<CategoryAttribute>();

    public IAssetAttributeRepository AssetAttributeRepository => _assetAttributeRepository ??= Repository<IAssetAttributeRepository>();

    public IAssetStandardRepository AssetStandardRepository => _assetStandardRepository ??= Repository<IAssetStandardRepository>();

    public IAssetRepository AssetRepository => _assetRepository ??= Repository<IAssetRepository>();

    public IBaseMeasurementRepository<AssetServiceRecord> AssetServiceRecordRepository => _assetServiceRecordRepository ??= GenericRepository<AssetServiceRecord>();

    public IToolAttributeRepository ToolAttributeRepository => _toolAttributeRepository ??= Repository<IToolAttributeRepository>();

    public IToolRangeRepository ToolRangeRepository => _toolRangeRepository ??= Repository<IToolRangeRepository>();

    public IToolRepository ToolRepository => _toolRepository ??= Repository<IToolRepository>();

    public IToolErrorCorrectionRepository ToolErrorCorrectionRepository => _toolErrorCorrectionRepository ??= Repository<IToolErrorCorrectionRepository>();

    public IToolPreferenceRepository ToolPreferenceRepository => _toolPreferenceRepository ??= Repository<IToolPreferenceRepository>();

    public IToolRangeAttributeRepository ToolRangeAttributeRepository => _toolRangeAttributeRepository ??= Repository<IToolRangeAttributeRepository>();

    public IEnvironmentFactorRepository EnvironmentFactorRepository => _environmentFactorRepository ??= Repository<IEnvironmentFactorRepository>();

    public IClientVendorRepository ClientVendorRepository => _clientVendorRepository ??= Repository<IClientVendorRepository>();

    public IServiceMeasurementFieldRepository ServiceMeasurementFieldRepository => _serviceMeasurementFieldRepository ??= Repository<IServiceMeasurementFieldRepository>();

    public ISettingRepository SettingRepository => _settingRepository ??= Repository<ISettingRepository>();

    public IServiceOrderRepository ServiceOrderRepository => _serviceOrderRepository ??= Repository<IServiceOrderRepository>();

    public IParameterRepository ParameterRepository => _parameterRepository ??= Repository<IParameterRepository>();

    public IBaseMeasurementRepository<ProductAttribute> ProductAttributeRepository => _productAttributeRepository ??= GenericRepository<ProductAttribute>();

    public IBaseMeasurementRepository<Station> StationRepository => _stationRepository ??= GenericRepository<Station>();

    public IBaseMeasurementRepository<CertificationCapability> CertificationCapabilityRepository => _certificationCapabilityRepository ??= GenericRepository<CertificationCapability>();

    public IBaseMeasurementRepository<Certification> CertificationRepository => _certificationRepository ??= GenericRepository<Certification>();

    public IBaseMeasurementRepository<SiteCertification> SiteCertificationRepository => _siteCertificationRepository ??= GenericRepository<SiteCertification>();

    public IBaseMeasurementRepository<ServiceOptionParameter> ServiceOptionParameterRepository => _serviceOptionParameterRepository ??= GenericRepository<ServiceOptionParameter>();

    public IBaseMeasurementRepository<ClientServiceLevelParameter> ClientServiceLevelParameterRepository => _clientServiceLevelParameterRepository ??= GenericRepository<ClientServiceLevelParameter>();

    public IBaseMeasurementRepository<ServiceLevelParameter> ServiceLevelParameterRepository => _serviceLevelParameterRepository ??= GenericRepository<ServiceLevelParameter>();

    public IBaseMeasurementRepository<ServiceParameterOverride> ServiceParameterOverrideRepository => _serviceParameterOverrideRepository ??= GenericRepository<ServiceParameterOverride>();

    public IBaseMeasurementRepository<ServiceTask> ServiceTaskRepository => _serviceTaskRepository ??= GenericRepository<ServiceTask>();

    public IServiceLevelRepository ServiceLevelRepository => _serviceLevelRepository ??= Repository<IServiceLevelRepository>();

    public IEnvironmentRepository EnvironmentRepository => _environmentRepository ??= Repository<IEnvironmentRepository>();

    public IBaseMeasurementRepository<ProductStandard> ProductStandardRepository => _productStandardRepository ??= GenericRepository<ProductStandard>();

    public IBaseMeasurementRepository<AssetVendor> AssetVendorRepository => _assetVendorRepository ??= GenericRepository<AssetVendor>();

    public IBaseMeasurementRepository<Site> SiteRepository => _siteRepository ??= GenericRepository<Site>();

    public IBaseMeasurementRepository<Company> CompanyRepository => _companyRepository ??= GenericRepository<Company>();

    public IBaseMeasurementRepository<ConversionRule> ConversionRuleRepository => _conversionRuleRepository ??= GenericRepository<ConversionRule>();

    /// <summary>
    /// The status and its history each have their own cached field, so reading one property never
    /// resolves the other.
    /// </summary>
    public IServiceOrderItemStatusRepository ServiceOrderItemStatusRepository => _serviceOrderItemStatusRepository ??= Repository<IServiceOrderItemStatusRepository>();

    public IServiceOrderItemStatusHistoryRepository ServiceOrderItemStatusHistoryRepository => _serviceOrderItemStatusHistoryRepository ??= Repository<IServiceOrderItemStatusHistoryRepository>();

    #region Rep

    /// <summary>
    /// Backing fields for the repository properties, one per property. Each stays null until its
    /// property is first read and is assigned nowhere else, so a resolved repository is kept for as
    /// long as this unit of work lives.
    /// </summary>
    private IMeasurementBatchRepository _measurementBatchRepository;
    private IMeasurementRepository _measurementRepository;
    private IMeasurementSetRepository _measurementSetRepository;
    private IMeasurementPointRepository _measurementPointRepository;
    private IMeasurementPointToleranceRepository _measurementPointToleranceRepository;
    private IMeasurementToolRepository _measurementToolRepository;
    private IMeasurementPointToolRangeRepository _measurementPointToolRangeRepository;
    private IMeasurementConditionRepository _measurementConditionRepository;
    private IMeasurementConditionFactorRepository _measurementConditionFactorRepository;
    private IEmployeeToolSelectionRepository _employeeToolSelectionRepository;
    private IMeasurementFieldRepository _measurementFieldRepository;
    private IServiceMeasurementRepository _serviceMeasurementRepository;
    private IServiceParameterRepository _serviceParameterRepository;
    private IUncertaintyRepository _uncertaintyRepository;
    private IBaseMeasurementRepository<UncertaintyBudget> _uncertaintyBudgetRepository;
    private IBaseMeasurementRepository<UncertaintyComponent> _uncertaintyComponentRepository;
    private IServiceOrderItemRepository _serviceOrderItemRepository;
    private IBaseMeasurementRepository<ServiceOrderItemTask> _serviceOrderItemTaskRepository;
    private IBaseMeasurementRepository<ServiceOrderNote> _serviceOrderNoteRepository;
    private IStandardRepository _standardRepository;
    private ISpecificationRepository _specificationRepository;
    private IBaseMeasurementRepository<StandardGroup> _standardGroupRepository;
    private IProductRepository _productRepository;
    private IBaseMeasurementRepository<CategoryAttribute> _categoryAttributeRepository;
    private IAssetAttributeRepository _assetAttributeRepository;
    private IAssetStandardRepository _assetStandardRepository;
    private IAssetRepository _assetRepository;
    private IBaseMeasurementRepository<AssetServiceRecord> _assetServiceRecordRepository;
    private IToolAttributeRepository _toolAttributeRepository;
    private IToolRangeRepository _toolRangeRepository;
    private IToolRepository _toolRepository;
    private IToolErrorCorrectionRepository _toolErrorCorrectionRepository;
    private IToolPreferenceRepository _toolPreferenceRepository;
    private IToolRangeAttributeRepository _toolRangeAttributeRepository;
    private IEnvironmentFactorRepository _environmentFactorRepository;
    private IClientVendorRepository _clientVendorRepository;
    private IServiceMeasurementFieldRepository _serviceMeasurementFieldRepository;
    private ISettingRepository _settingRepository;
    private IServiceOrderRepository _serviceOrderRepository;
    private IParameterRepository _parameterRepository;
    private IBaseMeasurementRepository<ProductAttribute> _productAttributeRepository;
    private IBaseMeasurementRepository<Station> _stationRepository;
    private IBaseMeasurementRepository<CertificationCapability> _certificationCapabilityRepository;
    private IBaseMeasurementRepository<Certification> _certificationRepository;
    private IBaseMeasurementRepository<SiteCertification> _siteCertificationRepository;
    private IBaseMeasurementRepository<ServiceOptionParameter> _serviceOptionParameterRepository;
    private IBaseMeasurementRepository<ClientServiceLevelParameter> _clientServiceLevelParameterRepository;
    private IBaseMeasurementRepository<ServiceLevelParameter> _serviceLevelParameterRepository;
    private IBaseMeasurementRepository<ServiceParameterOverride> _serviceParameterOverrideRepository;
    private IBaseMeasurementRepository<ServiceTask> _serviceTaskRepository;
    private IServiceLevelRepository _serviceLevelRepository;
    private IEnvironmentRepository _environmentRepository;
    private IBaseMeasurementRepository<ProductStandard> _productStandardRepository;
    private IBaseMeasurementRepository<AssetVendor> _assetVendorRepository;
    private IBaseMeasurementRepository<Site> _siteRepository;
    private IBaseMeasurementRepository<Company> _companyRepository;
    private IBaseMeasurementRepository<ConversionRule> _conversionRuleRepository;
    private IServiceOrderItemStatusRepository _serviceOrderItemStatusRepository;
    private IServiceOrderItemStatusHistoryRepository _serviceOrderItemStatusHistoryRepository;

    #endregion Rep
}
