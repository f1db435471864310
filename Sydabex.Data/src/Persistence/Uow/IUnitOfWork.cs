/*
 * Gathers the local database behind one disposable object: a read-only property for each
 * repository, raw SQL helpers, a transaction starter and CompleteAsync. Changes staged through the
 * repositories' Add and Remove reach the database only when CompleteAsync runs, so a caller can
 * stage across several repositories and complete once. The raw query methods take SQL text with
 * separate parameter values and map results to TResult or to a scalar. BeginTransaction hands its
 * transaction to the caller, who must commit or dispose it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.BaseRepository;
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

namespace Sydabex.Data.Persistence.Uow
{
    /// <summary>
    /// One shared entry point over the local database: the repositories, raw queries and the save.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Each property exposes a typed repository interface from the imported
        /// Repositories.Interfaces namespaces. Adding a repository therefore means a property here
        /// and a matching one in every class that implements this interface.
        /// </summary>
        IServiceOrderItemFieldRepository ServiceOrderItemFieldRepository { get; }
        IServiceOrderAssignmentRepository ServiceOrderAssignmentRepository { get; }
        IAddressRepository AddressRepository { get; }
        IUserRepository UserRepository { get; }
        IAssetAttributeRepository AssetAttributeRepository { get; }
        IAssetRepository AssetRepository { get; }
        IAssetServiceRecordRepository AssetServiceRecordRepository { get; }
        IAssetServiceScheduleRepository AssetServiceScheduleRepository { get; }
        IAssetStandardRepository AssetStandardRepository { get; }
        IAssetSystemComponentRepository AssetSystemComponentRepository { get; }
        IAssetVendorRepository AssetVendorRepository { get; }
        IToolAttributeRepository ToolAttributeRepository { get; }
        IToolErrorCorrectionRepository ToolErrorCorrectionRepository { get; }
        IToolRangeRepository ToolRangeRepository { get; }
        IToolRepository ToolRepository { get; }
        IProductAttributeRepository ProductAttributeRepository { get; }
        IToolPreferenceRepository ToolPreferenceRepository { get; }
        IClientsRepository ClientsRepository { get; }
        ISyncSettingsRepository SyncSettingsRepository { get; }
        IClientVendorRepository ClientVendorRepository { get; }
        ICompanyRepository CompanyRepository { get; }
        IEmployeeRepository EmployeeRepository { get; }
        IEnvironmentFactorRepository EnvironmentFactorRepository { get; }
        IServiceOrderWorkStatusRepository ServiceOrderWorkStatusRepository { get; }
        IClientServicePricingRepository ClientServicePricingRepository { get; }
        IReportDefinitionRepository ReportDefinitionRepository { get; }
        IReportVariableValueRepository ReportVariableValueRepository { get; }
        IReportVariantRepository ReportVariantRepository { get; }
        IServiceTaskPriceAttributeRepository ServiceTaskPriceAttributeRepository { get; }
        IServiceTaskPriceRepository ServiceTaskPriceRepository { get; }
        IServiceLevelRepository ServiceLevelRepository { get; }
        IConversionRuleRepository ConversionRuleRepository { get; }
        IServiceTypeRepository ServiceTypeRepository { get; }
        IReportPreferenceRepository ReportPreferenceRepository { get; }
        IServicePricingRepository ServicePricingRepository { get; }
        IServicePricingSiteRepository ServicePricingSiteRepository { get; }
        IEmployeeToolSelectionRepository EmployeeToolSelectionRepository { get; }
        IMeasurementBatchRepository MeasurementBatchRepository { get; }
        /// <summary>
        /// MeasurementConditionFactor is the table whose unique index on condition and factor is
        /// replaced by a non-unique one in RemoveRedundantFKs. After that migration, the database
        /// no longer rejects a repeated pair.
        /// </summary>
        IMeasurementConditionFactorRepository MeasurementConditionFactorRepository { get; }
        IMeasurementConditionRepository MeasurementConditionRepository { get; }
        IMeasurementFieldRepository MeasurementFieldRepository { get; }
        IMeasurementPointRepository MeasurementPointRepository { get; }
        IMeasurementPointToolRangeRepository MeasurementPointToolRangeRepository { get; }
        IMeasurementPointToleranceRepository MeasurementPointToleranceRepository { get; }
        IMeasurementRepository MeasurementRepository { get; }
        IMeasurementSetRepository MeasurementSetRepository { get; }
        IMeasurementToolRepository MeasurementToolRepository { get; }
        IOfflineOrderNumberRepository OfflineOrderNumberRepository { get; }
        IServiceChargePriceRepository ServiceChargePriceRepository { get; }
        IServiceContractRepository ServiceContractRepository { get; }
        IServiceOrderItemPartRepository ServiceOrderItemPartRepository { get; }
        /// <summary>
        /// ServiceOrderItem is the table from which RemoveRedundantFKs drops the employee and
        /// report definition keys. After that migration, the database no longer checks the ids
        /// written to those columns.
        /// </summary>
        IServiceOrderItemRepository ServiceOrderItemRepository { get; }
        IServiceOrderItemTaskRepository ServiceOrderItemTaskRepository { get; }
        IServiceOrderRepository ServiceOrderRepository { get; }
        IServiceOrderTaskRepository ServiceOrderTaskRepository { get; }
        IParameterRepository ParameterRepository { get; }
        IProductRepository ProductRepository { get; }
        IProductPartRepository ProductPartRepository { get; }
        ICategoryRepository CategoryRepository { get; }
        IServiceScheduleSegmentRepository ServiceScheduleSegmentRepository { get; }
        IServiceChargeRepository ServiceChargeRepository { get; }
        IServiceGroupRepository ServiceGroupRepository { get; }
        IServiceGroupChargeRepository ServiceGroupChargeRepository { get; }
        IServiceGroupPartRepository ServiceGroupPartRepository { get; }
        IServiceGroupReportRepository ServiceGroupReportRepository { get; }
        IServiceGroupRequestRepository ServiceGroupRequestRepository { get; }
        IServiceMeasurementFieldRepository ServiceMeasurementFieldRepository { get; }
        IServiceMeasurementRepository ServiceMeasurementRepository { get; }
        IServiceParameterRepository ServiceParameterRepository { get; }
        IServiceTaskRepository ServiceTaskRepository { get; }
        ISiteRepository SiteRepository { get; }
        IEnvironmentRepository EnvironmentRepository { get; }
        IUncertaintyBudgetRepository UncertaintyBudgetRepository { get; }
        IUncertaintyComponentRepository UncertaintyComponentRepository { get; }
        ISpecificationRepository SpecificationRepository { get; }
        IStandardGroupRepository StandardGroupRepository { get; }
        IStandardRepository StandardRepository { get; }
        IProductStandardRepository ProductStandardRepository { get; }
        ISpecificationToleranceRepository SpecificationToleranceRepository { get; }
        IDeletedEntityLookupRepository DeletedEntityLookupRepository { get; }
        ICertificationRepository CertificationRepository { get; }
        ICertificationCapabilityRepository CertificationCapabilityRepository { get; }
        ITechniqueRepository TechniqueRepository { get; }
        IUncertaintyValueRepository UncertaintyValueRepository { get; }
        ICurrencyRepository CurrencyRepository { get; }
        /// <summary>
        /// This is the only repository here typed as the generic IRepository, so it offers just the
        /// base lookups and staging methods, with no station-specific queries.
        /// </summary>
        IRepository<Entities.Sites.Station> StationRepository { get; }
        ISettingRepository SettingRepository { get; }
        ISopRepository SopRepository { get; }
        IServiceOrderItemStatusHistoryRepository ServiceOrderItemStatusHistoryRepository { get; }
        IToolServiceRecordRepository ToolServiceRecordRepository { get; }
        IServiceOrderItemStatusRepository ServiceOrderItemStatusRepository { get; }
        IServiceAgreementItemRepository ServiceAgreementItemRepository { get; }

        /// <summary>
        /// IsolationLevel is aliased to System.Transactions above, so this is not the System.Data
        /// enum of the same name; ReadCommitted applies when none is given. The result is a
        /// System.Transactions CommittableTransaction, not an EF Core transaction. The caller must
        /// call Commit on it, and disposing it without a commit rolls the work back.
        /// </summary>
        CommittableTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted);

        /// <summary>
        /// Runs the given SQL and maps every returned row to TResult. The parameter values are
        /// passed apart from the SQL text, and TResult is limited to reference types.
        /// </summary>
        Task<List<TResult>> QueryAsync<TResult>(string sql, params object[] parameters) where TResult : class;

        /// <summary>
        /// Returns a single value typed T. Unlike the two query methods, T is not limited to
        /// reference types, so counts and other value types fit.
        /// </summary>
        Task<T> ExecuteScalarAsync<T>(string sql, params object[] args);

        /// <summary>
        /// Like QueryAsync, but yields one TResult instead of a list; TResult is again limited to
        /// reference types.
        /// </summary>
        Task<TResult> QueryFirstAsync<TResult>(string sql, params object[] parameters) where TResult : class;

        /// <summary>
        /// Writes everything staged through the repositories; until this runs, Add and Remove leave
        /// the database unchanged. Callers that stage work and never complete lose those changes.
        /// </summary>
        Task<int> CompleteAsync();
    }
}
