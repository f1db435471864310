/*
 * Declares a unit of work that gathers the synchronization storage repositories behind one object
 * and adds lookup by entity type and explicit transaction creation. Most entity types are reached
 * through one of two generic repository interfaces, ISynchronizationRepository or
 * ISyncNewRepository, and a few through dedicated interfaces. The contract extends IUnitOfWorkBase
 * and IDisposable, so it brings the base members and disposal with it. Callers get repositories
 * through read-only properties and can open a CommittableTransaction whose commit they control.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Persistance.Uow;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Domain.Models.Levels;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Domain.Models.Orders;
using Sydabex.Mobile.Synchronization.Domain.Models.Price;
using Sydabex.Mobile.Synchronization.Domain.Models.Products;
using Sydabex.Mobile.Synchronization.Domain.Models.Schedules;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
using Sydabex.Mobile.Synchronization.Domain.Models.Standards;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
using System;
using System.Transactions;
using Attribute = Sydabex.Mobile.Synchronization.Domain.Models.Products.Attribute;

namespace Sydabex.Mobile.Synchronization.Storage.Persistance.Uow
{
    /// <summary>
    /// Because it extends IDisposable, an implementation can be held in a using block, and code
    /// that creates one should dispose it once its repositories and any transaction it opened are
    /// no longer in use.
    /// </summary>
    public interface ISyncUnitOfWork : IUnitOfWorkBase, IDisposable
    {
        /// <summary>
        /// SyncRepository and the deleted-entity lookup use dedicated non-generic interfaces, so
        /// neither is bound to a single entity type parameter the way the generic repositories are.
        /// </summary>
        ISyncRepository SyncRepository { get; }
        IDeletedEntityLookupRepository DeletedEntityLookupRepository { get; }

        #region new synchronization repositories
        /// <summary>
        /// OfflineOrderNumber is typed as ISynchronizationRepository even inside this region, while
        /// the measurement and service order item entries use ISyncNewRepository, so the region
        /// does not tell which interface a property exposes; check the property type before calling
        /// members on it.
        /// </summary>
        ISynchronizationRepository<OfflineOrderNumber> OfflineOrderNumberRepository { get; }        
        /// <summary>
        /// EmployeeToolSelectionRepository has its own interface type, so members specific to it
        /// are reached through this property rather than through the ISynchronizationRepository
        /// that GetRepository returns.
        /// </summary>
        IEmployeeToolSelectionRepository EmployeeToolSelectionRepository { get; }
        /// <summary>
        /// Each measurement entity through MeasurementToolRepository exposes ISyncNewRepository;
        /// changing a property's interface type changes which members its callers can reach, so
        /// every caller of that property has to be checked with it.
        /// </summary>
        ISyncNewRepository<MeasurementBatch> MeasurementBatchRepository { get; }
        ISyncNewRepository<MeasurementConditionFactor> MeasurementConditionFactorRepository { get; }
        ISyncNewRepository<MeasurementCondition> MeasurementConditionRepository { get; }
        ISyncNewRepository<MeasurementField> MeasurementFieldRepository { get; }
        ISyncNewRepository<MeasurementPoint> MeasurementPointRepository { get; }
        ISyncNewRepository<MeasurementPointToolRange> MeasurementPointToolRangeRepository { get; }
        ISyncNewRepository<MeasurementPointTolerance> MeasurementPointToleranceRepository { get; }
        ISyncNewRepository<Measurement> MeasurementRepository { get; }
        ISyncNewRepository<MeasurementSet> MeasurementSetRepository { get; }
        ISyncNewRepository<MeasurementTool> MeasurementToolRepository { get; }

        /// <summary>
        /// The service order item, part and task entries use ISyncNewRepository, the same interface
        /// as ServiceOrderRepository and ServiceOrderTaskRepository outside the region.
        /// </summary>
        ISyncNewRepository<ServiceOrderItemPart> ServiceOrderItemPartRepository { get; }
        ISyncNewRepository<ServiceOrderItem> ServiceOrderItemRepository { get; }
        ISyncNewRepository<ServiceOrderItemTask> ServiceOrderItemTaskRepository { get; }
        #endregion


        /// <summary>
        /// Site is exposed as ISynchronizationRepository, the same interface type that
        /// GetRepository returns.
        /// </summary>
        ISynchronizationRepository<Site> SiteRepository { get; }

        /// <summary>
        /// ServiceOrderTask, ServiceOrder and ServiceContract use ISyncNewRepository although they
        /// sit outside the region, so the choice between the two interfaces is made per property,
        /// not per group.
        /// </summary>
        ISyncNewRepository<ServiceOrderTask> ServiceOrderTaskRepository { get; }

        ISyncNewRepository<ServiceOrder> ServiceOrderRepository { get; }

        ISyncNewRepository<ServiceContract> ServiceContractRepository { get; }

        ISynchronizationRepository<Product> ProductRepository { get; }


        /// <summary>
        /// Address, Asset, AssetSystemComponent, AssetServiceRecord and AssetVendor use
        /// ISyncNewRepository, while AssetAttribute, AssetServiceSchedule and AssetStandard use
        /// ISynchronizationRepository, so related asset entities do not share one repository
        /// interface.
        /// </summary>
        ISyncNewRepository<Address> AddressRepository { get; }
        ISynchronizationRepository<AssetAttribute> AssetAttributeRepository { get; }

        ISyncNewRepository<Asset> AssetRepository { get; }

        ISyncNewRepository<AssetSystemComponent> AssetSystemComponentRepository { get; }

        ISyncNewRepository<AssetServiceRecord> AssetServiceRecordRepository { get; }

        ISynchronizationRepository<AssetServiceSchedule> AssetServiceScheduleRepository { get; }

        ISynchronizationRepository<AssetStandard> AssetStandardRepository { get; }
        ISyncNewRepository<AssetVendor> AssetVendorRepository { get; }

        ISynchronizationRepository<ToolAttribute> ToolAttributeRepository { get; }

        ISynchronizationRepository<ToolRangeAttribute> ToolRangeAttributeRepository { get; }

        ISynchronizationRepository<ToolErrorCorrection> ToolErrorCorrectionRepository { get; }

        ISynchronizationRepository<ToolRange> ToolRangeRepository { get; }

        ISynchronizationRepository<Tool> ToolRepository { get; }

        ISynchronizationRepository<ToolServiceRecord> ToolServiceRecordRepository { get; }

        ISynchronizationRepository<ClientVendor> ClientVendorRepository { get; }


        /// <summary>
        /// Company, Setting and Employee are plain ISynchronizationRepository entries, so
        /// GetRepository with one of these types has the same declared return type as the matching
        /// property.
        /// </summary>
        ISynchronizationRepository<Company> CompanyRepository { get; }
        ISynchronizationRepository<Setting> SettingRepository { get; }
        ISynchronizationRepository<Employee> EmployeeRepository { get; }


        ISynchronizationRepository<EnvironmentFactor> EnvironmentFactorRepository { get; }

        ISynchronizationRepository<ServiceOrderWorkStatus> ServiceOrderWorkStatusRepository { get; }


        ISynchronizationRepository<ClientServicePricing> ClientServicePricingRepository { get; }

        ISynchronizationRepository<ReportDefinition> ReportDefinitionRepository { get; }

        ISynchronizationRepository<ReportVariableValue> ReportVariableValueRepository { get; }

        ISynchronizationRepository<ReportVariant> ReportVariantRepository { get; }

        ISynchronizationRepository<ServiceTaskPriceAttribute> ServiceTaskPriceAttributeRepository { get; }

        ISynchronizationRepository<ServiceTaskPrice> ServiceTaskPriceRepository { get; }

        ISynchronizationRepository<ServiceLevel> ServiceLevelRepository { get; }

        ISynchronizationRepository<ServiceChargePrice> ServiceChargePriceRepository { get; }


        ISynchronizationRepository<Parameter> ParameterRepository { get; }

        ISynchronizationRepository<ServiceScheduleSegment> ServiceScheduleSegmentRepository { get; }

        ISynchronizationRepository<ServiceCharge> ServiceChargeRepository { get; }

        ISynchronizationRepository<ServiceGroup> ServiceGroupRepository { get; }

        ISynchronizationRepository<ServiceGroupCharge> ServiceGroupChargeRepository { get; }
        ISynchronizationRepository<ServiceTemplateSite> ServiceTemplateSiteRepository { get; }

        ISynchronizationRepository<ServiceGroupPart> ServiceGroupPartRepository { get; }

        ISynchronizationRepository<ServiceGroupReport> ServiceGroupReportRepository { get; }

        ISynchronizationRepository<ServiceGroupRequest> ServiceGroupRequestRepository { get; }

        ISynchronizationRepository<ServiceMeasurementField> ServiceMeasurementFieldRepository { get; }

        ISynchronizationRepository<ServiceMeasurement> ServiceMeasurementRepository { get; }

        ISynchronizationRepository<ServiceParameter> ServiceParameterRepository { get; }

        ISynchronizationRepository<ServiceTask> ServiceTaskRepository { get; }

        ISynchronizationRepository<Certification> CertificationRepository { get; }

        ISynchronizationRepository<SiteCertification> SiteCertificationRepository { get; }

        ISynchronizationRepository<CertificationCapability> CertificationCapabilityRepository { get; }

        ISynchronizationRepository<Technique> TechniqueRepository { get; }

        /// <summary>
        /// Environment is fully qualified because the imported System namespace also declares an
        /// Environment type, and the bare name would be ambiguous between the two.
        /// </summary>
        ISynchronizationRepository<Sydabex.Mobile.Synchronization.Domain.Models.Sites.Environment> EnvironmentRepository { get; }

        ISynchronizationRepository<UncertaintyBudget> UncertaintyBudgetRepository { get; }

        ISynchronizationRepository<UncertaintyComponent> UncertaintyComponentRepository { get; }

        ISynchronizationRepository<UncertaintyValue> UncertaintyValueRepository { get; }

        ISynchronizationRepository<Specification> SpecificationRepository { get; }

        ISynchronizationRepository<SpecificationTolerance> SpecificationToleranceRepository { get; }

        ISynchronizationRepository<StandardGroup> StandardGroupRepository { get; }

        ISynchronizationRepository<Standard> StandardRepository { get; }

        ISynchronizationRepository<ProductStandard> ProductStandardRepository { get; }

        ISynchronizationRepository<ServiceScheduleOption> ServiceScheduleOptionRepository { get; }

        ISynchronizationRepository<ServiceParameterOverride> ServiceParameterOverrideRepository { get; }

        ISynchronizationRepository<ServiceOptionParameter> ServiceOptionParameterRepository { get; }

        ISynchronizationRepository<ServiceLevelParameter> ServiceLevelParameterRepository { get; }

        ISynchronizationRepository<ClientServiceLevelParameter> ClientServiceLevelParameterRepository { get; }

        ISynchronizationRepository<ServiceType> ServiceTypeRepository { get; }

        ISynchronizationRepository<ReportPreference> ReportPreferenceRepository { get; }

        ISynchronizationRepository<ReportVariable> ReportVariableRepository { get; }

        ISynchronizationRepository<Station> StationRepository { get; }

        ISynchronizationRepository<ServiceSchedule> ServiceScheduleRepository { get; }

        ISynchronizationRepository<ScheduleCategory> ScheduleCategoryRepository { get; }

        ISynchronizationRepository<ServiceOption> ServiceOptionRepository { get; }

        ISynchronizationRepository<Sop> SopRepository { get; }

        ISynchronizationRepository<Department> DepartmentRepository { get; }

        ISynchronizationRepository<EmployeeDepartment> EmployeeDepartmentRepository { get; }

        ISynchronizationRepository<AssetPool> AssetPoolRepository { get; }

        ISynchronizationRepository<AssetEmployee> AssetEmployeeRepository { get; }

        ISynchronizationRepository<SopType> SopTypeRepository { get; }

        ISynchronizationRepository<ProductPart> ProductPartRepository { get; }

        ISynchronizationRepository<ProductPartCompatability> ProductPartCompatabilityRepository { get; }

        ISynchronizationRepository<ServiceOrderAssignment> ServiceOrderAssignmentRepository { get; }

        ISynchronizationRepository<ProductAttribute> ProductAttributeRepository { get; }
        /// <summary>
        /// Attribute resolves to the products Attribute through the using alias; without the alias
        /// the name would be ambiguous with System.Attribute, since both namespaces are imported.
        /// </summary>
        ISynchronizationRepository<Attribute> AttributeRepository { get; }

        ISynchronizationRepository<ServicePricing> ServicePricingRepository { get; }

        ISynchronizationRepository<AssetArea> AssetAreaRepository { get; }

        ISynchronizationRepository<Area> AreaRepository { get; }
        ISynchronizationRepository<Classification> ClassificationRepository { get; }


        ISynchronizationRepository<Category> CategoryRepository { get; }

        ISynchronizationRepository<CategoryAlias> CategoryAliasRepository { get; }

        ISynchronizationRepository<Country> CountryRepository { get; }

        ISynchronizationRepository<State> StateRepository { get; }

        ISynchronizationRepository<ToolType> ToolTypeRepository { get; }

        ISynchronizationRepository<ServiceCategory> ServiceCategoryRepository { get; }

        ISynchronizationRepository<ServiceOptionField> ServiceOptionFieldRepository { get; }

        ISynchronizationRepository<Currency> CurrencyRepository { get; }

        ISynchronizationRepository<Manufacturer> ManufacturerRepository { get; }
        /// <summary>
        /// ServiceOrderItemField uses ISyncNewRepository, unlike the Manufacturer and
        /// ToolPreference entries beside it.
        /// </summary>
        ISyncNewRepository<ServiceOrderItemField> ServiceOrderItemFieldRepository { get; }
        ISynchronizationRepository<ToolPreference> ToolPreferenceRepository { get; }

        ISynchronizationRepository<AssetServiceForecast> AssetServiceForecastRepository { get; }

        ISynchronizationRepository<ConversionRule> ConversionRuleRepository { get; }

        /// <summary>
        /// In the service order status group, notes and status history use ISyncNewRepository,
        /// while status, attribute, next-status, employee and workflow entries use
        /// ISynchronizationRepository.
        /// </summary>
        ISyncNewRepository<ServiceOrderNote> ServiceOrderNoteRepository { get; }
        ISynchronizationRepository<ServiceOrderItemStatus> ServiceOrderItemStatusRepository { get; }
        ISyncNewRepository<ServiceOrderItemStatusHistory> ServiceOrderItemStatusHistoryRepository { get; }
        ISynchronizationRepository<ServiceOrderItemStatusAttribute> ServiceOrderItemStatusAttributeRepository { get; }
        ISynchronizationRepository<CurrentNextServiceOrderItemStatus> CurrentNextServiceOrderItemStatusRepository { get; }
        ISynchronizationRepository<PriorNextServiceOrderItemStatus> PriorNextServiceOrderItemStatusRepository { get; }
        ISynchronizationRepository<ServiceOrderItemStatusEmployee> ServiceOrderItemStatusEmployeeRepository { get; }
        ISynchronizationRepository<ServiceOrderWorkflow> ServiceOrderWorkflowRepository { get; }

        ISynchronizationRepository<ServiceAgreement> ServiceAgreementRepository { get; }
        ISynchronizationRepository<ServiceAgreementItem> ServiceAgreementItemRepository { get; }
        ISynchronizationRepository<ServiceAgreementOption> ServiceAgreementOptionRepository { get; }


        ISynchronizationRepository<ServicePricingSite> ServicePricingSiteRepository { get; }

        ISynchronizationRepository<SegmentEmployee> SegmentEmployeeRepository { get; }

        ISynchronizationRepository<ClientClass> ClientClassRepository { get; }

        ISynchronizationRepository<ClientArea> ClientAreaRepository { get; }

        /// <summary>
        /// Lets generic code reach a repository by type parameter instead of naming a property; the
        /// constraint limits TEntity to BaseEntity subclasses. The declared result is
        /// ISynchronizationRepository, so members only on ISyncNewRepository or a dedicated
        /// interface are reached through the named properties.
        /// </summary>
        ISynchronizationRepository<TEntity> GetRepository<TEntity>() where TEntity : BaseEntity;
        /// <summary>
        /// IsolationLevel here is the System.Transactions enum, the namespace imported, and
        /// ReadCommitted applies when no level is passed. A CommittableTransaction is only
        /// committed by an explicit Commit call, and disposing it uncommitted rolls the work back,
        /// so keep it in a using block and commit as the last step.
        /// </summary>
        CommittableTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted);
    }
}
