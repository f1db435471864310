/*
 * Gives callers one object through which they reach dozens of repository interfaces and run work
 * against a single DatabaseContext. Each repository property resolves its interface from
 * DependencyResolver on first read and caches it in a matching field, so later reads return that
 * same instance for the life of this object. Raw SQL helpers read through the same context: two
 * map rows onto model types without change tracking, and one runs a scalar command on the
 * context's underlying connection. Changes tracked by the context are written only when
 * CompleteAsync is called. Dispose releases the context, after which the context-backed methods
 * can no longer be used.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Repositories.Interfaces.Agreements;
using Sydabex.Data.Repositories.Interfaces.Applications;
using Sydabex.Data.Repositories.Interfaces.Assets;
using Sydabex.Data.Repositories.Interfaces.Certification;
using Sydabex.Data.Repositories.Interfaces.Commons;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Repositories.Interfaces.Levels;
using Sydabex.Data.Repositories.Interfaces.Measurements;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Repositories.Interfaces.Parameters;
using Sydabex.Data.Repositories.Interfaces.Prices;
using Sydabex.Data.Repositories.Interfaces.Products;
using Sydabex.Data.Repositories.Interfaces.Schedules;
using Sydabex.Data.Repositories.Interfaces.ServiceCharges;
using Sydabex.Data.Repositories.Interfaces.ServiceTasks;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Data.Repositories.Interfaces.Sites;
using Sydabex.Data.Repositories.Interfaces.Sop;
using Sydabex.Data.Repositories.Interfaces.Standards;
using IsolationLevel = System.Transactions.IsolationLevel;
using CommittableTransaction = System.Transactions.CommittableTransaction;
using TransactionOptions = System.Transactions.TransactionOptions;

namespace Sydabex.Data.Persistence.Uow
{
    /// <summary>
    /// Declared internal, so it can be named as a type only inside its assembly and its friends;
    /// elsewhere it is used through IUnitOfWork. Apart from the context it holds only the
    /// repository caches below.
    /// </summary>
    internal class UnitOfWork : IUnitOfWork
    {
        #region Private Fields

        /// <summary>
        /// The one context this object works through. QueryAsync, QueryFirstAsync,
        /// ExecuteScalarAsync, CompleteAsync and Dispose all use it, and readonly keeps it from
        /// being swapped after construction. The repositories below are not built from it here.
        /// </summary>
        private readonly DatabaseContext _context;
        /// <summary>
        /// Cache fields for the repository properties. Each starts null and is assigned only on the
        /// first read of its property, and no other code writes them, so a field that is still null
        /// means that repository has not been asked for yet.
        /// </summary>
        private IServiceOrderRepository _serviceOrderRepository;
        private IAddressRepository _addressRepository;
        private IUserRepository _userRepository;
        private IAssetAttributeRepository _assetAttributeRepository;
        private IAssetRepository _assetRepository;
        private IAssetServiceRecordRepository _assetServiceRecordRepository;
        private IAssetServiceScheduleRepository _assetServiceScheduleRepository;
        private IAssetSystemComponentRepository _assetSystemComponentRepository;
        private IAssetVendorRepository _assetVendorRepository;
        private IToolAttributeRepository _toolAttributeRepository;
        private IToolErrorCorrectionRepository _toolErrorCorrectionRepository;
        private IToolRangeRepository _toolRangeRepository;
        private IToolRepository _toolRepository;
        private IClientsRepository _clientsRepository;
        private IClientVendorRepository _clientVendorRepository;
        private ICompanyRepository _companyRepository;
        private IEmployeeRepository _employeeRepository;
        private IEnvironmentFactorRepository _environmentFactorRepository;
        private IServiceOrderWorkStatusRepository _serviceOrderWorkStatusRepository;
        private IClientServicePricingRepository _clientServicePricingRepository;
        private IServicePricingSiteRepository _servicePricingSiteRepository;
        private IServicePricingRepository _servicePricingRepository;
        private IReportDefinitionRepository _reportDefinitionRepository;
        private IReportVariableValueRepository _reportVariableValueRepository;
        private IReportVariantRepository _reportVariantRepository;
        private IServiceTaskPriceAttributeRepository _serviceTaskPriceAttributeRepository;
        private IServiceTaskPriceRepository _serviceTaskPriceRepository;
        private IServiceLevelRepository _serviceLevelRepository;
        private IEmployeeToolSelectionRepository _employeeToolSelectionRepository;
        private IMeasurementBatchRepository _measurementBatchRepository;
        private IMeasurementConditionFactorRepository _measurementConditionFactorRepository;
        private IMeasurementConditionRepository _measurementConditionRepository;
        private IMeasurementFieldRepository _measurementFieldRepository;
        private IMeasurementPointRepository _measurementPointRepository;
        /// <summary>
        /// Despite its shorter name, this backs MeasurementPointToolRangeRepository. Don't confuse
        /// it with _measurementToolRepository a few fields below, which backs
        /// MeasurementToolRepository.
        /// </summary>
        private IMeasurementPointToolRangeRepository _measurementToolRangeRepository;
        private IMeasurementPointToleranceRepository _measurementPointToleranceRepository;
        private IMeasurementRepository _measurementRepository;
        private IMeasurementSetRepository _measurementSetRepository;
        /// <summary>
        /// Backs MeasurementToolRepository; the point-tool-range property uses
        /// _measurementToolRangeRepository instead.
        /// </summary>
        private IMeasurementToolRepository _measurementToolRepository;
        private IOfflineOrderNumberRepository _offlineOrderNumberRepository;
        private IServiceChargePriceRepository _serviceChargePriceRepository;
        private IServiceContractRepository _serviceContractRepository;
        private IServiceOrderItemPartRepository _serviceOrderItemPartRepository;
        private IServiceOrderItemRepository _serviceOrderItemRepository;
        private IServiceOrderItemTaskRepository _serviceOrderItemTaskRepository;
        private IServiceOrderTaskRepository _serviceOrderTaskRepository;
        private IServiceOrderItemStatusHistoryRepository _serviceOrderItemStatusHistoryRepository;
        private IServiceOrderItemStatusRepository _serviceOrderItemStatusRepository;
        private IParameterRepository _parameterRepository;
        private IProductRepository _productRepository;
        private IProductPartRepository _productPartRepository;
        private IServiceScheduleSegmentRepository _serviceScheduleSegmentRepository;
        private IServiceChargeRepository _serviceChargeRepository;
        private IServiceGroupRepository _serviceGroupRepository;
        private IServiceGroupChargeRepository _serviceGroupChargeRepository;
        private IServiceGroupPartRepository _serviceGroupPartRepository;
        private IServiceGroupReportRepository _serviceGroupReportRepository;
        private IServiceGroupRequestRepository _serviceGroupRequestRepository;
        private IServiceMeasurementFieldRepository _serviceMeasurementFieldRepository;
        private IServiceMeasurementRepository _serviceMeasurementRepository;
        private IServiceParameterRepository _serviceParameterRepository;
        private IServiceTaskRepository _serviceTaskRepository;
        private ISiteRepository _siteRepository;
        private IUncertaintyBudgetRepository _uncertaintyBudgetRepository;
        private IAssetStandardRepository _assetStandardRepository;
        private ISpecificationRepository _specificationRepository;
        private IStandardGroupRepository _standardGroupRepository;
        private IStandardRepository _standardRepository;
        private IProductStandardRepository _productStandardRepository;
        private ISpecificationToleranceRepository _specificationToleranceRepository;
        private IUncertaintyComponentRepository _uncertaintyComponentRepository;
        private IUncertaintyValueRepository _uncertaintyValueRepository;
        private IEnvironmentRepository _environmentRepository;
        private ICertificationRepository _certificationRepository;
        private ICertificationCapabilityRepository _certificationCapabilityRepository;
        private ITechniqueRepository _techniqueRepository;
        private ISyncSettingsRepository _syncSettingsRepository;
        private ICurrencyRepository _currencyRepository;
        private IReportPreferenceRepository _reportPreferenceRepository;
        private ICategoryRepository _categoryRepository;
        private IProductAttributeRepository _productAttributeRepository;
        /// <summary>
        /// Typed with the generic IRepository&lt;Station&gt; rather than a dedicated interface, so
        /// StationRepository exposes only what that base interface offers.
        /// </summary>
        private IRepository<Entities.Sites.Station> _stationRepository;
        private IToolPreferenceRepository _toolPreferenceRepository;
        private IServiceOrderAssignmentRepository _serviceOrderAssignmentRepository;
        private IServiceOrderItemFieldRepository _serviceOrderItemFieldRepository;
        private IServiceTypeRepository _serviceTypeRepository;
        private ISettingRepository _settingRepository;
        private IConversionRuleRepository _conversionRuleRepository;
        private IDeletedEntityLookupRepository _deletedEntityLookupRepository;
        private ISopRepository _sopRepository;
        private IToolServiceRecordRepository _toolServiceRecordRepository;
        private IServiceAgreementItemRepository _serviceAgreementItemRepository;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Stores the context as given, without a null check, and creates no repositories; each one
        /// is created lazily when its property is first read.
        /// </summary>
        public UnitOfWork(DatabaseContext context)
        {
            _context = context;
        }

        #endregion Public Constructors


        #region Public Properties
        /// <summary>
        /// Every property below follows one pattern: return the cached field if it is non-null,
        /// otherwise resolve the interface, store the result and return it. For example, the first
        /// read of ServiceOrderItemFieldRepository finds the field null, calls
        /// Repository&lt;IServiceOrderItemFieldRepository&gt;() and assigns the result; a second
        /// read finds the field set and skips the resolver. If the resolver returned null, the
        /// field would stay null and the next read would resolve again.
        /// </summary>
        public IServiceOrderItemFieldRepository ServiceOrderItemFieldRepository => _serviceOrderItemFieldRepository ?? (_serviceOrderItemFieldRepository = Repository<IServiceOrderItemFieldRepository>());

        public IServiceOrderAssignmentRepository ServiceOrderAssignmentRepository => _serviceOrderAssignmentRepository ?? (_serviceOrderAssignmentRepository = Repository<IServiceOrderAssignmentRepository>());

        /// <summary>
        /// The null check and the assignment are two separate steps with no lock. Whether two
        /// overlapping first reads end up with the same instance therefore depends on the resolver,
        /// not on this property.
        /// </summary>
        public IAddressRepository AddressRepository => _addressRepository ?? (_addressRepository = Repository<IAddressRepository>());

        public IUserRepository UserRepository => _userRepository ?? (_userRepository = Repository<IUserRepository>());

        public IAssetAttributeRepository AssetAttributeRepository => _assetAttributeRepository ?? (_assetAttributeRepository = Repository<IAssetAttributeRepository>());

        public IAssetRepository AssetRepository => _assetRepository ?? (_assetRepository = Repository<IAssetRepository>());

        public IAssetServiceRecordRepository AssetServiceRecordRepository => _assetServiceRecordRepository ?? (_assetServiceRecordRepository = Repository<IAssetServiceRecordRepository>());

        public IAssetServiceScheduleRepository AssetServiceScheduleRepository => _assetServiceScheduleRepository ?? (_assetServiceScheduleRepository = Repository<IAssetServiceScheduleRepository>());
        public IAssetStandardRepository AssetStandardRepository => _assetStandardRepository ?? (_assetStandardRepository = Repository<IAssetStandardRepository>());
        public IAssetSystemComponentRepository AssetSystemComponentRepository => _assetSystemComponentRepository ?? (_assetSystemComponentRepository = Repository<IAssetSystemComponentRepository>());

        public IAssetVendorRepository AssetVendorRepository => _assetVendorRepository ?? (_assetVendorRepository = Repository<IAssetVendorRepository>());

        public IToolAttributeRepository ToolAttributeRepository => _toolAttributeRepository ?? (_toolAttributeRepository = Repository<IToolAttributeRepository>());

        public IToolErrorCorrectionRepository ToolErrorCorrectionRepository => _toolErrorCorrectionRepository ?? (_toolErrorCorrectionRepository = Repository<IToolErrorCorrectionRepository>());

        public IToolRangeRepository ToolRangeRepository => _toolRangeRepository ?? (_toolRangeRepository = Repository<IToolRangeRepository>());

        public IToolRepository ToolRepository => _toolRepository ?? (_toolRepository = Repository<IToolRepository>());

        public IProductAttributeRepository ProductAttributeRepository => _productAttributeRepository ?? (_productAttributeRepository = Repository<IProductAttributeRepository>());

        public IToolPreferenceRepository ToolPreferenceRepository => _toolPreferenceRepository ?? (_toolPreferenceRepository = Repository<IToolPreferenceRepository>());
        public IClientsRepository ClientsRepository => _clientsRepository ?? (_clientsRepository = Repository<IClientsRepository>());

        public ISyncSettingsRepository SyncSettingsRepository => _syncSettingsRepository ?? (_syncSettingsRepository = Repository<ISyncSettingsRepository>());

        public IClientVendorRepository ClientVendorRepository => _clientVendorRepository ?? (_clientVendorRepository = Repository<IClientVendorRepository>());

        public ICompanyRepository CompanyRepository => _companyRepository ?? (_companyRepository = Repository<ICompanyRepository>());

        public IEmployeeRepository EmployeeRepository => _employeeRepository ?? (_employeeRepository = Repository<IEmployeeRepository>());

        public IEnvironmentFactorRepository EnvironmentFactorRepository => _environmentFactorRepository ?? (_environmentFactorRepository = Repository<IEnvironmentFactorRepository>());

        public IServiceOrderWorkStatusRepository ServiceOrderWorkStatusRepository => _serviceOrderWorkStatusRepository ?? (_serviceOrderWorkStatusRepository = Repository<IServiceOrderWorkStatusRepository>());
        public IClientServicePricingRepository ClientServicePricingRepository => _clientServicePricingRepository ?? (_clientServicePricingRepository = Repository<IClientServicePricingRepository>());
        public IReportDefinitionRepository ReportDefinitionRepository => _reportDefinitionRepository ?? (_reportDefinitionRepository = Repository<IReportDefinitionRepository>());

        public IReportVariableValueRepository ReportVariableValueRepository => _reportVariableValueRepository ?? (_reportVariableValueRepository = Repository<IReportVariableValueRepository>());

        public IReportVariantRepository ReportVariantRepository => _reportVariantRepository ?? (_reportVariantRepository = Repository<IReportVariantRepository>());

        public IServiceTaskPriceAttributeRepository ServiceTaskPriceAttributeRepository => _serviceTaskPriceAttributeRepository ?? (_serviceTaskPriceAttributeRepository = Repository<IServiceTaskPriceAttributeRepository>());

        public IServiceTaskPriceRepository ServiceTaskPriceRepository => _serviceTaskPriceRepository ?? (_serviceTaskPriceRepository = Repository<IServiceTaskPriceRepository>());

        public IServiceLevelRepository ServiceLevelRepository => _serviceLevelRepository ?? (_serviceLevelRepository = Repository<IServiceLevelRepository>());

        public IConversionRuleRepository ConversionRuleRepository => _conversionRuleRepository ?? (_conversionRuleRepository = Repository<IConversionRuleRepository>());

        public IServiceTypeRepository ServiceTypeRepository => _serviceTypeRepository ?? (_serviceTypeRepository = Repository<IServiceTypeRepository>());
        public IReportPreferenceRepository ReportPreferenceRepository => _reportPreferenceRepository ?? (_reportPreferenceRepository = Repository<IReportPreferenceRepository>());

        public IServicePricingRepository ServicePricingRepository => _servicePricingRepository ?? (_servicePricingRepository = Repository<IServicePricingRepository>());

        public IServicePricingSiteRepository ServicePricingSiteRepository => _servicePricingSiteRepository ?? (_servicePricingSiteRepository = Repository<IServicePricingSiteRepository>());
        public IEmployeeToolSelectionRepository EmployeeToolSelectionRepository => _employeeToolSelectionRepository ?? (_employeeToolSelectionRepository = Repository<IEmployeeToolSelectionRepository>());
        public IMeasurementBatchRepository MeasurementBatchRepository => _measurementBatchRepository ?? (_measurementBatchRepository = Repository<IMeasurementBatchRepository>());

        public IMeasurementConditionFactorRepository MeasurementConditionFactorRepository => _measurementConditionFactorRepository ?? (_measurementConditionFactorRepository = Repository<IMeasurementConditionFactorRepository>());

        public IMeasurementConditionRepository MeasurementConditionRepository => _measurementConditionRepository ?? (_measurementConditionRepository = Repository<IMeasurementConditionRepository>());

        public IMeasurementFieldRepository MeasurementFieldRepository => _measurementFieldRepository ?? (_measurementFieldRepository = Repository<IMeasurementFieldRepository>());

        public IMeasurementPointRepository MeasurementPointRepository => _measurementPointRepository ?? (_measurementPointRepository = Repository<IMeasurementPointRepository>());

        /// <summary>
        /// Reads and writes _measurementToolRangeRepository, not _measurementToolRepository. When
        /// editing either measurement-tool property, keep each cache paired with the right
        /// property.
        /// </summary>
        public IMeasurementPointToolRangeRepository MeasurementPointToolRangeRepository => _measurementToolRangeRepository ?? (_measurementToolRangeRepository = Repository<IMeasurementPointToolRangeRepository>());
        public IMeasurementPointToleranceRepository MeasurementPointToleranceRepository => _measurementPointToleranceRepository ?? (_measurementPointToleranceRepository = Repository<IMeasurementPointToleranceRepository>());

        public IMeasurementRepository MeasurementRepository => _measurementRepository ?? (_measurementRepository = Repository<IMeasurementRepository>());

        public IMeasurementSetRepository MeasurementSetRepository => _measurementSetRepository ?? (_measurementSetRepository = Repository<IMeasurementSetRepository>());

        /// <summary>
        /// Uses _measurementToolRepository. The two measurement-tool fields are typed by different
        /// interfaces, so pairing either one with the wrong property would not compile.
        /// </summary>
        public IMeasurementToolRepository MeasurementToolRepository => _measurementToolRepository ?? (_measurementToolRepository = Repository<IMeasurementToolRepository>());

        public IOfflineOrderNumberRepository OfflineOrderNumberRepository => _offlineOrderNumberRepository ?? (_offlineOrderNumberRepository = Repository<IOfflineOrderNumberRepository>());

        public IServiceChargePriceRepository ServiceChargePriceRepository => _serviceChargePriceRepository ?? (_serviceChargePriceRepository = Repository<IServiceChargePriceRepository>());

        public IServiceContractRepository ServiceContractRepository => _serviceContractRepository ?? (_serviceContractRepository = Repository<IServiceContractRepository>());

        public IServiceOrderItemPartRepository ServiceOrderItemPartRepository => _serviceOrderItemPartRepository ?? (_serviceOrderItemPartRepository = Repository<IServiceOrderItemPartRepository>());

        public IServiceOrderItemRepository ServiceOrderItemRepository => _serviceOrderItemRepository ?? (_serviceOrderItemRepository = Repository<IServiceOrderItemRepository>());

        public IServiceOrderItemTaskRepository ServiceOrderItemTaskRepository => _serviceOrderItemTaskRepository ?? (_serviceOrderItemTaskRepository = Repository<IServiceOrderItemTaskRepository>());

        public IServiceOrderRepository ServiceOrderRepository => _serviceOrderRepository ?? (_serviceOrderRepository = Repository<IServiceOrderRepository>());

        public IServiceOrderTaskRepository ServiceOrderTaskRepository => _serviceOrderTaskRepository ?? (_serviceOrderTaskRepository = Repository<IServiceOrderTaskRepository>());
        public IParameterRepository ParameterRepository => _parameterRepository ?? (_parameterRepository = Repository<IParameterRepository>());

        public IProductRepository ProductRepository => _productRepository ?? (_productRepository = Repository<IProductRepository>());

        public IProductPartRepository ProductPartRepository => _productPartRepository ?? (_productPartRepository = Repository<IProductPartRepository>());

        public ICategoryRepository CategoryRepository => _categoryRepository ?? (_categoryRepository = Repository<ICategoryRepository>());

        public IServiceScheduleSegmentRepository ServiceScheduleSegmentRepository => _serviceScheduleSegmentRepository ?? (_serviceScheduleSegmentRepository = Repository<IServiceScheduleSegmentRepository>());
        public IServiceChargeRepository ServiceChargeRepository => _serviceChargeRepository ?? (_serviceChargeRepository = Repository<IServiceChargeRepository>());

        public IServiceGroupRepository ServiceGroupRepository => _serviceGroupRepository ?? (_serviceGroupRepository = Repository<IServiceGroupRepository>());

        public IServiceGroupChargeRepository ServiceGroupChargeRepository => _serviceGroupChargeRepository ?? (_serviceGroupChargeRepository = Repository<IServiceGroupChargeRepository>());

        public IServiceGroupPartRepository ServiceGroupPartRepository => _serviceGroupPartRepository ?? (_serviceGroupPartRepository = Repository<IServiceGroupPartRepository>());

        public IServiceGroupReportRepository ServiceGroupReportRepository => _serviceGroupReportRepository ?? (_serviceGroupReportRepository = Repository<IServiceGroupReportRepository>());

        public IServiceGroupRequestRepository ServiceGroupRequestRepository => _serviceGroupRequestRepository ?? (_serviceGroupRequestRepository = Repository<IServiceGroupRequestRepository>());

        public IServiceMeasurementFieldRepository ServiceMeasurementFieldRepository => _serviceMeasurementFieldRepository ?? (_serviceMeasurementFieldRepository = Repository<IServiceMeasurementFieldRepository>());
        public IServiceMeasurementRepository ServiceMeasurementRepository => _serviceMeasurementRepository ?? (_serviceMeasurementRepository = Repository<IServiceMeasurementRepository>());

        public IServiceParameterRepository ServiceParameterRepository => _serviceParameterRepository ?? (_serviceParameterRepository = Repository<IServiceParameterRepository>());

        public IServiceTaskRepository ServiceTaskRepository => _serviceTaskRepository ?? (_serviceTaskRepository = Repository<IServiceTaskRepository>());

        public ISiteRepository SiteRepository => _siteRepository ?? (_siteRepository = Repository<ISiteRepository>());

        public IEnvironmentRepository EnvironmentRepository => _environmentRepository ?? (_environmentRepository = Repository<IEnvironmentRepository>());

        public IUncertaintyBudgetRepository UncertaintyBudgetRepository => _uncertaintyBudgetRepository ?? (_uncertaintyBudgetRepository = Repository<IUncertaintyBudgetRepository>());
        public IUncertaintyComponentRepository UncertaintyComponentRepository => _uncertaintyComponentRepository ?? (_uncertaintyComponentRepository = Repository<IUncertaintyComponentRepository>());

        public ISpecificationRepository SpecificationRepository => _specificationRepository ?? (_specificationRepository = Repository<ISpecificationRepository>());

        public IStandardGroupRepository StandardGroupRepository => _standardGroupRepository ?? (_standardGroupRepository = Repository<IStandardGroupRepository>());

        public IStandardRepository StandardRepository => _standardRepository ?? (_standardRepository = Repository<IStandardRepository>());

        public IProductStandardRepository ProductStandardRepository => _productStandardRepository ?? (_productStandardRepository = Repository<IProductStandardRepository>());
        public ISpecificationToleranceRepository SpecificationToleranceRepository => _specificationToleranceRepository ?? (_specificationToleranceRepository = Repository<ISpecificationToleranceRepository>());

        public IDeletedEntityLookupRepository DeletedEntityLookupRepository => _deletedEntityLookupRepository ?? (_deletedEntityLookupRepository = Repository<IDeletedEntityLookupRepository>());

        public ICertificationRepository CertificationRepository => _certificationRepository ?? (_certificationRepository = Repository<ICertificationRepository>());
        public ICertificationCapabilityRepository CertificationCapabilityRepository => _certificationCapabilityRepository ?? (_certificationCapabilityRepository = Repository<ICertificationCapabilityRepository>());
        public ITechniqueRepository TechniqueRepository => _techniqueRepository ?? (_techniqueRepository = Repository<ITechniqueRepository>());

        public IUncertaintyValueRepository UncertaintyValueRepository => _uncertaintyValueRepository ?? (_uncertaintyValueRepository = Repository<IUncertaintyValueRepository>());

        public ICurrencyRepository CurrencyRepository => _currencyRepository ?? (_currencyRepository = Repository<ICurrencyRepository>());

        /// <summary>
        /// Asks the resolver for the closed generic type IRepository&lt;Station&gt;, not for a
        /// Station-specific interface, so this is the type that has to be resolvable.
        /// </summary>
        public IRepository<Entities.Sites.Station> StationRepository => _stationRepository ?? (_stationRepository = Repository<IRepository<Entities.Sites.Station>>());

        public ISettingRepository SettingRepository => _settingRepository ?? (_settingRepository = Repository<ISettingRepository>());

        public ISopRepository SopRepository => _sopRepository ?? (_sopRepository = Repository<ISopRepository>());

        public IServiceOrderItemStatusHistoryRepository ServiceOrderItemStatusHistoryRepository => _serviceOrderItemStatusHistoryRepository ?? (_serviceOrderItemStatusHistoryRepository = Repository<IServiceOrderItemStatusHistoryRepository>());

        public IToolServiceRecordRepository ToolServiceRecordRepository => _toolServiceRecordRepository ?? (_toolServiceRecordRepository = Repository<IToolServiceRecordRepository>());

        public IServiceOrderItemStatusRepository ServiceOrderItemStatusRepository => _serviceOrderItemStatusRepository ?? (_serviceOrderItemStatusRepository = Repository<IServiceOrderItemStatusRepository>());
        /// <summary>
        /// Any new repository follows the same pairing: one private cache field plus one property
        /// that fills it through Repository&lt;T&gt;.
        /// </summary>
        public IServiceAgreementItemRepository ServiceAgreementItemRepository => _serviceAgreementItemRepository ?? (_serviceAgreementItemRepository = Repository<IServiceAgreementItemRepository>());

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Every repository comes from the static DependencyResolver.Resolve, which is not given
        /// _context. The resolver's registrations therefore decide whether a returned repository
        /// shares this object's context, and whether separate units of work get separate repository
        /// instances.
        /// </summary>
        private static TRepository Repository<TRepository>() where TRepository : class => DependencyResolver.Resolve<TRepository>();

        /// <summary>
        /// Creates a System.Transactions transaction at the given isolation level, ReadCommitted
        /// when omitted; the alias at the top pins the System.Transactions enum. Nothing here ties
        /// the transaction to _context or its connection. The caller owns it and must Commit or
        /// Rollback it and then Dispose it. Work takes part in it only if it is enlisted, which
        /// this method does not do.
        /// </summary>
        public CommittableTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted) =>
            new CommittableTransaction(new TransactionOptions { IsolationLevel = isolationLevel });

        /// <summary>
        /// Maps rows returned by sql onto TResult through the context's model, so TResult must be a
        /// type the context's model maps. Nothing is composed on top of the raw SQL here, so EF
        /// Core sends sql as written. AsNoTracking leaves the returned objects untracked, so
        /// CompleteAsync does not write edits made to them unless they are attached first.
        /// </summary>
        public async Task<List<TResult>> QueryAsync<TResult>(string sql, params object[] parameters) where TResult : class
        {
            // FromSqlRaw uses parameters as positional values for {0}, {1}… placeholders in sql,
            // or takes DbParameter objects, and EF Core sends them as database parameters instead
            // of splicing them into the text.
            return await ((DbContext)_context).Set<TResult>()
                .FromSqlRaw(sql, parameters)
                .AsNoTracking()
                .ToListAsync();
        }
        /// <summary>
        /// Runs sql on the context's own DbConnection and returns the first column of the first row
        /// as T. Unlike the two query methods it bypasses the model, so it fits any scalar query.
        /// Its args are not placeholders, though: each one is added as is to the command's
        /// parameter collection, so each must be a DbParameter of the connection's provider whose
        /// name appears in sql.
        /// </summary>
        public async Task<T> ExecuteScalarAsync<T>(string sql, params object[] args)
        {
            // Builds the command on the same connection EF Core uses for _context, so it reaches
            // the same database without a separate connection string.
            var cmd = _context.Database.GetDbConnection().CreateCommand();
            cmd.CommandText = sql;
            // With no args this loop does nothing and the SQL runs with no parameters.
            foreach (var item in args)
                cmd.Parameters.Add(item);

            try
            {
                // A command cannot execute on a closed connection, and EF Core has not opened this
                // one for the call, so it is opened explicitly here.
                await cmd.Connection.OpenAsync();
                // Only the first column of the first row is read; any other rows or columns are
                // ignored.
                var result = await cmd.ExecuteScalarAsync();
                // ExecuteScalar gives null when the query returns no rows and DBNull.Value for a
                // NULL cell, and then T's default comes back (0 for long, null for a class). Any
                // other value goes to an unboxing cast. The cast needs
                // the exact runtime type. SQLite hands back COUNT(*) as a boxed long, so asking
                // for long works but asking for int throws InvalidCastException.
                return result is null || result is System.DBNull ? default : (T)result;
            }
            finally
            {
                // Runs whether the query succeeded or threw, so the connection opened above does
                // not stay open. This closes the connection the context itself uses, not a private
                // copy. If OpenAsync threw, the connection is still closed, and Close on a closed
                // connection does nothing.
                cmd.Connection.Close();
            }
        }


        /// <summary>
        /// Works like QueryAsync but returns only the first row, or null when there are no rows,
        /// which the class constraint allows. Because FirstOrDefaultAsync is composed over the raw
        /// SQL, EF Core wraps sql in a subquery with a row limit. The SQL must therefore be
        /// composable, such as a plain SELECT; a statement that cannot sit inside a subquery fails.
        /// </summary>
        public async Task<TResult> QueryFirstAsync<TResult>(string sql, params object[] parameters) where TResult : class
        {
            return await ((DbContext)_context).Set<TResult>()
                .FromSqlRaw(sql, parameters)
                .AsNoTracking()
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Writes every change tracked by _context in one SaveChangesAsync call and returns the
        /// number of state entries written; for example, two added entities and one modified one
        /// with no related entries give 3. Edits made through a repository are written here only if
        /// that repository works on this same context instance.
        /// </summary>
        public Task<int> CompleteAsync() => _context.SaveChangesAsync();

        #endregion Public Methods

        #region IDisposable Support

        /// <summary>
        /// Disposes the context and nothing else; the cached repositories are left as they are.
        /// After this, any call to the query, scalar or save methods fails because the context is
        /// disposed. Since the context was received rather than created here, it should not be
        /// disposed or used elsewhere once this has run.
        /// </summary>
        public void Dispose()
        {
            // The null-conditional keeps Dispose from throwing if the constructor was given null.
            _context?.Dispose();
        }

        #endregion IDisposable Support
    }
}
