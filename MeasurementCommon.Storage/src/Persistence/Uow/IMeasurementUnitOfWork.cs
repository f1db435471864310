/*
 * Gathers the measurement repositories behind one interface, each exposed as a get-only property,
 * beside methods that run SQL text, stored procedures and transactions directly. Changes made
 * through any of the repository properties are written by CompleteAsync under its contract, so a
 * caller makes its edits through as many properties as it needs and then calls CompleteAsync once
 * for all of them. The SQL methods take a string plus an optional parameter object and return
 * typed results as single values or Lists. BeginTransaction hands back an IDbTransaction that the
 * caller then holds and ends by committing, rolling back or disposing it.
 */
using MeasurementCommon.Domain.Models.Assets;
using MeasurementCommon.Domain.Models.Attributes;
using MeasurementCommon.Domain.Models.Catalog;
using MeasurementCommon.Domain.Models.Certification;
using MeasurementCommon.Domain.Models.Companies;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Domain.Models.ServiceCapabilities;
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Domain.Models.Uncertainties;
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
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Persistence.Uow
{
    /// <summary>
    /// Single entry point for every measurement repository, plus raw SQL and stored procedure
    /// access that shares the same connection.
    /// </summary>
    public interface IMeasurementUnitOfWork
    {
        /// <summary>
        /// Persists the changes tracked through all repositories of this unit together and returns
        /// the count from the underlying save; enableEntityLogging is false by default.
        /// </summary>
        Task<int> CompleteAsync(bool enableEntityLogging = false);
        /// <summary>
        /// sql is sent as text with param as its parameter object, so values belong in param
        /// instead of being concatenated into sql.
        /// </summary>
        Task<T> QueryFirstAsync<T>(string sql, object param = null);
        /// <summary>
        /// Follows the same sql and param convention as QueryFirstAsync above; param defaults to
        /// null for SQL that takes no parameters.
        /// </summary>
        Task<T> QueryFirstOrDefaultAsync<T>(string sql, object param = null);
        /// <summary>
        /// Defaults to ReadCommitted; callers needing stricter reads must pass a level explicitly.
        /// </summary>
        IDbTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted);
        /// <summary>
        /// Returns a List rather than a lazy sequence, so every row has been read by the time the
        /// task completes; sql and param follow the QueryFirstAsync convention.
        /// </summary>
        Task<List<T>> QueryAsync<T>(string sql, object param = null);
        /// <summary>
        /// name is a stored procedure name, not SQL text; results come back as a fully materialised
        /// list.
        /// </summary>
        Task<List<T>> StoredProcedureAsync<T>(string name, object param = null);

        /// <summary>
        /// Repositories without a dedicated interface are typed as IBaseMeasurementRepository of
        /// their entity and offer only the base operations.
        /// </summary>
        IMeasurementBatchRepository MeasurementBatchRepository { get; }
        /// <summary>
        /// Each measurement-level entity here gets its own repository interface, so any queries
        /// beyond the base contract are found on that interface rather than on this unit.
        /// </summary>
        IMeasurementRepository MeasurementRepository { get; }
        IMeasurementSetRepository MeasurementSetRepository { get; }
        IMeasurementPointRepository MeasurementPointRepository { get; }
        IMeasurementPointToleranceRepository MeasurementPointToleranceRepository { get; }
        IMeasurementToolRepository MeasurementToolRepository { get; }
        IMeasurementPointToolRangeRepository MeasurementPointToolRangeRepository { get; }
        IMeasurementConditionRepository MeasurementConditionRepository { get; }
        IMeasurementConditionFactorRepository MeasurementConditionFactorRepository { get; }
        IEmployeeToolSelectionRepository EmployeeToolSelectionRepository { get; }
        IMeasurementFieldRepository MeasurementFieldRepository { get; }
        IServiceMeasurementRepository ServiceMeasurementRepository { get; }
        IServiceParameterRepository ServiceParameterRepository { get; }
        /// <summary>
        /// ConversionRule, like every entity typed with IBaseMeasurementRepository here, must
        /// derive from BaseEntity with an int key, so FindAsync and GetEntitiesAsync take int ids.
        /// </summary>
        IBaseMeasurementRepository<ConversionRule> ConversionRuleRepository { get; }
        IUncertaintyRepository UncertaintyRepository { get; }
        /// <summary>
        /// The budget and component repositories are separate from UncertaintyRepository, so each
        /// entity is added or removed through its own property, while one CompleteAsync call saves
        /// them together.
        /// </summary>
        IBaseMeasurementRepository<UncertaintyBudget> UncertaintyBudgetRepository { get; }
        IBaseMeasurementRepository<UncertaintyComponent> UncertaintyComponentRepository { get; }
        IServiceOrderItemRepository ServiceOrderItemRepository { get; }
        /// <summary>
        /// Tasks and notes of a service order item have their own base-typed repositories rather
        /// than going through IServiceOrderItemRepository; filtering them goes through Source or
        /// GetEntityAsSource.
        /// </summary>
        IBaseMeasurementRepository<ServiceOrderItemTask> ServiceOrderItemTaskRepository { get; }
        IBaseMeasurementRepository<ServiceOrderNote> ServiceOrderNoteRepository { get; }
        IStandardRepository StandardRepository { get; }
        ISpecificationRepository SpecificationRepository { get; }
        IBaseMeasurementRepository<StandardGroup> StandardGroupRepository { get; }
        IProductRepository ProductRepository { get; }
        IBaseMeasurementRepository<CategoryAttribute> CategoryAttributeRepository { get; }
        IAssetAttributeRepository AssetAttributeRepository { get; }
        IAssetStandardRepository AssetStandardRepository { get; }
        IAssetRepository AssetRepository { get; }
        IBaseMeasurementRepository<AssetServiceRecord> AssetServiceRecordRepository { get; }
        IToolAttributeRepository ToolAttributeRepository { get; }
        IToolRangeRepository ToolRangeRepository { get; }
        IToolRepository ToolRepository { get; }
        IToolErrorCorrectionRepository ToolErrorCorrectionRepository { get; }
        IToolPreferenceRepository ToolPreferenceRepository { get; }
        IToolRangeAttributeRepository ToolRangeAttributeRepository { get; }
        IEnvironmentFactorRepository EnvironmentFactorRepository { get; }
        IClientVendorRepository ClientVendorRepository { get; }
        IServiceMeasurementFieldRepository ServiceMeasurementFieldRepository { get; }
        ISettingRepository SettingRepository { get; }
        IServiceOrderRepository ServiceOrderRepository { get; }
        IParameterRepository ParameterRepository { get; }
        IBaseMeasurementRepository<ProductAttribute> ProductAttributeRepository { get; }
        /// <summary>
        /// Station offers only the base operations, so a caller reads it by composing a query on
        /// Source or by id through FindAsync.
        /// </summary>
        IBaseMeasurementRepository<Station> StationRepository { get; }
        IBaseMeasurementRepository<CertificationCapability> CertificationCapabilityRepository { get; }
        /// <summary>
        /// Fully qualified because Certification is also the name of the namespace that holds the
        /// entity.
        /// </summary>
        IBaseMeasurementRepository<Domain.Models.Certification.Certification> CertificationRepository { get; }
        IBaseMeasurementRepository<SiteCertification> SiteCertificationRepository { get; }
        IBaseMeasurementRepository<ServiceOptionParameter> ServiceOptionParameterRepository { get; }
        /// <summary>
        /// The parameter repositories for service options, client service levels, service levels
        /// and overrides are all base-typed, so their filtering goes through Source or
        /// GetEntityAsSource instead of dedicated query methods.
        /// </summary>
        IBaseMeasurementRepository<ClientServiceLevelParameter> ClientServiceLevelParameterRepository { get; }
        IBaseMeasurementRepository<ServiceLevelParameter> ServiceLevelParameterRepository { get; }
        IBaseMeasurementRepository<ServiceParameterOverride> ServiceParameterOverrideRepository { get; }
        /// <summary>
        /// ServiceTask is base-typed, while ServiceLevelRepository next to it has a dedicated
        /// interface, so only the latter can offer queries beyond the base contract.
        /// </summary>
        IBaseMeasurementRepository<ServiceTask> ServiceTaskRepository { get; }        
        IServiceLevelRepository ServiceLevelRepository { get; }        
        IEnvironmentRepository EnvironmentRepository { get; }
        IBaseMeasurementRepository<ProductStandard> ProductStandardRepository { get; }
        IBaseMeasurementRepository<AssetVendor> AssetVendorRepository { get; }       
        /// <summary>
        /// Site and Company have only base repositories here; a lookup by id goes through
        /// FindAsync, which returns null for an unknown id under the base contract.
        /// </summary>
        IBaseMeasurementRepository<Site> SiteRepository { get; }
        IBaseMeasurementRepository<Company> CompanyRepository { get; }
        /// <summary>
        /// The item status and its history each get a dedicated interface, unlike the task and note
        /// repositories of service order items, which are base-typed.
        /// </summary>
        IServiceOrderItemStatusRepository ServiceOrderItemStatusRepository { get; }
        IServiceOrderItemStatusHistoryRepository ServiceOrderItemStatusHistoryRepository { get; }
    }
}
