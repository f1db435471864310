/*
 * Gives synchronization code one object through which it reaches well over a hundred entity
 * repositories, next to the database context handed to its base class. Each repository property
 * gets its repository on first read through the inherited Repository<T>() call and keeps it in a
 * private field. Later reads on the same unit of work return that same instance, and properties
 * never read cost nothing. Most properties return either ISynchronizationRepository<T> or
 * ISyncNewRepository<T>; three use dedicated interfaces. GetRepository<TEntity>() reaches any
 * other entity through the dependency resolver directly, and BeginTransaction() hands out a fresh
 * System.Transactions transaction at a chosen isolation level.
 */
namespace Sydabex.Mobile.Synchronization.Storage.Persistance.Uow
{
    using Sydabex.Core.Persistance.Uow;
    using Sydabex.Database.Context;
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
    using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
    using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
    using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
    using System.Transactions;
    using AssetToolPreference = Sydabex.Mobile.Synchronization.Domain.Models.Assets.ToolPreference;

    /// <summary>
    /// Each repository is cached in an instance field, and no member here clears those fields, so a
    /// repository stays with its SyncUnitOfWork for that object's whole life; only a new
    /// SyncUnitOfWork yields fresh ones. Being sealed, no subclass can change how the lazy
    /// properties resolve or cache.
    /// </summary>
    internal sealed class SyncUnitOfWork : UnitOfWorkBase, ISyncUnitOfWork
    {
        /// <summary>
        /// Backing fields for the lazy properties below. Null means the repository has not been
        /// resolved on this instance yet; non-null is the cached instance. Only the matching
        /// property assigns each field. To add a repository, add a field here and a property below
        /// that reads and writes this same field. Pairing two properties with one field would make
        /// them share one cached repository.
        /// </summary>
        private ISyncRepository _syncRepository;
        /// <summary>
        /// Requested by its own interface rather than as a generic entity repository. Its property,
        /// DeletedEntityLookupRepository, sits further down among the order properties but keeps
        /// the same cache-on-first-read rule.
        /// </summary>
        private IDeletedEntityLookupRepository _deletedEntityLookupRepository;
        /// <summary>
        /// OfflineOrderNumber uses the ISynchronizationRepository&lt;T&gt; shape although it is
        /// declared among ISyncNewRepository&lt;T&gt; fields. The field type, property type and the
        /// type argument passed to Repository&lt;T&gt;() must all agree, or the assignment in the
        /// property does not compile.
        /// </summary>
        private ISynchronizationRepository<OfflineOrderNumber> _offlineOrderNumberRepository;
        /// <summary>
        /// A third dedicated interface; like ISyncRepository and IDeletedEntityLookupRepository it
        /// is asked for by its own type, not as a repository of one entity.
        /// </summary>
        private IEmployeeToolSelectionRepository _employeeToolSelectionRepository;
        /// <summary>
        /// The measurement, service-order item and several order fields use
        /// ISyncNewRepository&lt;T&gt;, a second generic repository shape separate from
        /// ISynchronizationRepository&lt;T&gt;. Moving an entity from one shape to the other
        /// changes both what its property returns and the type Repository&lt;T&gt;() is asked for.
        /// </summary>
        private ISyncNewRepository<MeasurementBatch> _measurementBatchRepository;
        private ISyncNewRepository<MeasurementConditionFactor> _measurementConditionFactorRepository;
        private ISyncNewRepository<MeasurementCondition> _measurementConditionRepository;
        private ISyncNewRepository<MeasurementField> _measurementFieldRepository;
        private ISyncNewRepository<MeasurementPoint> _measurementPointRepository;
        private ISyncNewRepository<MeasurementPointToolRange> _measurementPointToolRangeRepository;
        private ISyncNewRepository<MeasurementPointTolerance> _measurementPointToleranceRepository;
        private ISyncNewRepository<Measurement> _measurementRepository;
        private ISyncNewRepository<MeasurementSet> _measurementSetRepository;
        private ISyncNewRepository<MeasurementTool> _measurementToolRepository;
        private ISyncNewRepository<ServiceOrderItemPart> _serviceOrderItemPartRepository;
        private ISyncNewRepository<ServiceOrderItem> _serviceOrderItemRepository;
        private ISyncNewRepository<ServiceOrderItemField> _serviceOrderItemFieldRepository;
        /// <summary>
        /// Typed through the AssetToolPreference alias from the usings, which pins the name to the
        /// ToolPreference in the Assets model namespace. Its property is named
        /// ToolPreferenceRepository.
        /// </summary>
        private ISynchronizationRepository<AssetToolPreference> _toolPreferenceRepository;
        private ISynchronizationRepository<AssetServiceForecast> _assetServiceForecastRepository;
        private ISyncNewRepository<ServiceOrderItemTask> _serviceOrderItemTaskRepository;
        private ISynchronizationRepository<Site> _siteRepository;
        private ISyncNewRepository<ServiceOrderTask> _serviceOrderTaskRepository;
        private ISyncNewRepository<ServiceOrder> _serviceOrderRepository;
        private ISyncNewRepository<ServiceContract> _serviceContractRepository;
        private ISynchronizationRepository<Product> _productRepository;
        private ISyncNewRepository<Address> _addressRepository;
        private ISyncNewRepository<ServiceOrderItemStatusHistory> _serviceOrderItemStatusHistoryRepository;
        private ISynchronizationRepository<AssetAttribute> _assetAttributeRepository;
        /// <summary>
        /// Asset itself uses ISyncNewRepository&lt;T&gt;, as do AssetServiceRecord and AssetVendor.
        /// AssetAttribute, AssetEmployee, AssetServiceSchedule and AssetStandard around it use
        /// ISynchronizationRepository&lt;T&gt;, so code working across asset data deals with both
        /// shapes.
        /// </summary>
        private ISyncNewRepository<Asset> _assetRepository;
        private ISynchronizationRepository<AssetEmployee> _assetEmployeeRepository;
        private ISyncNewRepository<AssetServiceRecord> _assetServiceRecordRepository;
        private ISynchronizationRepository<AssetServiceSchedule> _assetServiceScheduleRepository;
        private ISynchronizationRepository<ClientServicePricing> _clientServicePricingRepository;
        private ISynchronizationRepository<AssetStandard> _assetStandardRepository;
        private ISyncNewRepository<AssetVendor> _assetVendorRepository;
        private ISynchronizationRepository<ToolAttribute> _toolAttributeRepository;
        private ISynchronizationRepository<ToolRangeAttribute> _toolRangeAttributeRepository;
        private ISynchronizationRepository<ToolErrorCorrection> _toolErrorCorrectionRepository;
        private ISynchronizationRepository<ToolRange> _toolRangeRepository;
        private ISynchronizationRepository<Tool> _toolRepository;
        private ISynchronizationRepository<ToolServiceRecord> _toolServiceRecordRepository;
        private ISynchronizationRepository<ClientVendor> _clientVendorRepository;
        private ISynchronizationRepository<Company> _companyRepository;
        private ISynchronizationRepository<Setting> _settingRepository;
        private ISynchronizationRepository<Employee> _employeeRepository;
        private ISynchronizationRepository<EnvironmentFactor> _environmentFactorRepository;
        private ISynchronizationRepository<ServiceOrderWorkStatus> _serviceOrderWorkStatusRepository;
        private ISynchronizationRepository<ReportDefinition> _reportDefinitionRepository;
        private ISynchronizationRepository<ReportVariableValue> _reportVariableValueRepository;
        private ISynchronizationRepository<ReportVariant> _reportVariantRepository;
        private ISynchronizationRepository<ServiceTaskPriceAttribute> _serviceTaskPriceAttributeRepository;
        private ISynchronizationRepository<ServiceTaskPrice> _serviceTaskPriceRepository;
        private ISynchronizationRepository<ServiceLevel> _serviceLevelRepository;
        private ISynchronizationRepository<ServiceChargePrice> _serviceChargePriceRepository;
        private ISynchronizationRepository<Parameter> _parameterRepository;
        private ISynchronizationRepository<ServiceScheduleSegment> _serviceScheduleSegmentRepository;
        private ISynchronizationRepository<ServiceCharge> _serviceChargeRepository;
        private ISynchronizationRepository<ServiceGroup> _serviceGroupRepository;
        private ISynchronizationRepository<ServiceMeasurementField> _serviceMeasurementFieldRepository;
        private ISynchronizationRepository<ServiceMeasurement> _serviceMeasurementRepository;
        private ISynchronizationRepository<ServiceParameter> _serviceParameterRepository;
        private ISynchronizationRepository<ServiceTask> _serviceTaskRepository;
        private ISynchronizationRepository<Certification> _certificationRepository;
        private ISynchronizationRepository<SiteCertification> _siteCertificationRepository;
        private ISynchronizationRepository<CertificationCapability> _certificationCapabilityRepository;
        private ISynchronizationRepository<Technique> _techniqueRepository;
        /// <summary>
        /// Written as Domain.Models.Sites.Environment, a partly qualified name that resolves from
        /// the enclosing Sydabex.Mobile.Synchronization namespace. The field therefore names the
        /// Sites model type whatever other Environment types are in scope.
        /// </summary>
        private ISynchronizationRepository<Domain.Models.Sites.Environment> _environmentRepository;
        private ISynchronizationRepository<UncertaintyBudget> _uncertaintyBudgetRepository;
        private ISynchronizationRepository<UncertaintyComponent> _uncertaintyComponentRepository;
        private ISynchronizationRepository<UncertaintyValue> _uncertaintyValueRepository;
        private ISynchronizationRepository<Specification> _specificationRepository;
        private ISynchronizationRepository<SpecificationTolerance> _specificationToleranceRepository;
        private ISynchronizationRepository<StandardGroup> _standardGroupRepository;
        private ISynchronizationRepository<Standard> _standardRepository;
        private ISynchronizationRepository<ProductStandard> _productStandardRepository;
        private ISynchronizationRepository<ServiceScheduleOption> _serviceScheduleOptionRepository;
        private ISynchronizationRepository<ServiceParameterOverride> _serviceParameterOverrideRepository;
        private ISynchronizationRepository<ServiceOptionParameter> _serviceOptionParameterRepository;
        private ISynchronizationRepository<ServiceLevelParameter> _serviceLevelParameterRepository;
        private ISynchronizationRepository<ClientServiceLevelParameter> _clientServiceLevelParameterRepository;
        private ISynchronizationRepository<ServiceType> _serviceTypeRepository;
        private ISynchronizationRepository<ReportPreference> _reportPreferenceRepository;
        private ISynchronizationRepository<ReportVariable> _reportVariableRepository;
        private ISynchronizationRepository<Station> _stationRepository;
        private ISynchronizationRepository<ServiceSchedule> _serviceScheduleRepository;
        private ISynchronizationRepository<ScheduleCategory> _scheduleCategoryRepository;
        private ISynchronizationRepository<ServiceOption> _serviceOptionRepository;
        private ISynchronizationRepository<Sop> _sopRepository;
        private ISynchronizationRepository<Department> _departmentRepository;
        private ISynchronizationRepository<EmployeeDepartment> _employeeDepartmentRepository;
        private ISynchronizationRepository<AssetPool> _assetPoolRepository;
        private ISynchronizationRepository<SopType> _sopTypeRepository;
        private ISynchronizationRepository<ProductPart> _productPartRepository;
        private ISynchronizationRepository<ProductPartCompatability> _productPartCompatabilityRepository;
        private ISynchronizationRepository<ServiceOrderAssignment> _serviceOrderAssignmentRepository;
        private ISynchronizationRepository<ProductAttribute> _productAttributeRepository;
        /// <summary>
        /// Qualified the same way as the Environment field, so the binding is fixed to the Products
        /// model Attribute type regardless of any other type of that name.
        /// </summary>
        private ISynchronizationRepository<Domain.Models.Products.Attribute> _attributeRepository;
        private ISynchronizationRepository<ServicePricing> _servicePricingRepository;
        private ISynchronizationRepository<AssetArea> _assetAreaRepository;
        private ISynchronizationRepository<Area> _areaRepository;
        private ISynchronizationRepository<Classification> _classificationRepository;
        private ISynchronizationRepository<Category> _categoryRepository;
        private ISynchronizationRepository<CategoryAlias> _categoryAliasRepository;
        private ISynchronizationRepository<Country> _countryRepository;
        private ISynchronizationRepository<Manufacturer> _manufacturerRepository;
        private ISynchronizationRepository<Currency> _currencyRepository;
        private ISynchronizationRepository<ServiceOptionField> _serviceOptionFieldRepository;
        private ISynchronizationRepository<ServiceCategory> _serviceCategoryRepository;
        private ISynchronizationRepository<State> _stateRepository;
        private ISynchronizationRepository<ToolType> _toolTypeRepository;
        private ISynchronizationRepository<ConversionRule> _conversionRuleRepository;
        /// <summary>
        /// From the tool fields onward, this and the ServiceOrderNote field just below are the only
        /// ISyncNewRepository&lt;T&gt; fields; all the others in that stretch use
        /// ISynchronizationRepository&lt;T&gt;.
        /// </summary>
        private ISyncNewRepository<AssetSystemComponent> _assetSystemComponentRepository;
        private ISynchronizationRepository<ServiceOrderItemStatus> _serviceOrderItemStatusRepository;
        private ISyncNewRepository<ServiceOrderNote> _serviceOrderNoteRepository;
        private ISynchronizationRepository<PriorNextServiceOrderItemStatus> _priorNextServiceOrderItemStatusRepository;
        private ISynchronizationRepository<CurrentNextServiceOrderItemStatus> _currentNextServiceOrderItemStatusRepository;
        private ISynchronizationRepository<ServiceOrderItemStatusEmployee> _serviceOrderItemStatusEmployeeRepository;
        private ISynchronizationRepository<ServiceOrderWorkflow> _serviceOrderWorkflowRepository;
        private ISynchronizationRepository<ServiceOrderItemStatusAttribute> _serviceOrderItemStatusAttributeRepository;
        /// <summary>
        /// Fields and properties are not declared in the same order. That has no effect, because
        /// each property names its own field directly; when adding one, match the pair by name, not
        /// by position.
        /// </summary>
        private ISynchronizationRepository<ServiceGroupCharge> _serviceGroupChargeRepository;
        private ISynchronizationRepository<ServiceGroupPart> _serviceGroupPartRepository;
        private ISynchronizationRepository<ServiceGroupReport> _serviceGroupReportRepository;
        private ISynchronizationRepository<ServiceGroupRequest> _serviceGroupRequestRepository;
        private ISynchronizationRepository<ServiceTemplateSite> _serviceTemplateSiteRepository;
        private ISynchronizationRepository<ServiceAgreement> _serviceAgreementRepository;
        private ISynchronizationRepository<ServiceAgreementItem> _serviceAgreementItemRepository;
        private ISynchronizationRepository<ServiceAgreementOption> _serviceAgreementOptionRepository;
        private ISynchronizationRepository<ServicePricingSite> _servicePricingSiteRepository;
        private ISynchronizationRepository<SegmentEmployee> _segmentEmployeeRepository;
        private ISynchronizationRepository<ClientClass> _clientClassRepository;
        private ISynchronizationRepository<ClientArea> _clientAreaRepository;

        /// <summary>
        /// SynchronizationContext is the type imported from the Storage Persistance.Context
        /// namespace; System.Threading is not imported. The explicit cast hands the context to
        /// UnitOfWorkBase as IDatabaseContext and throws InvalidCastException at run time if the
        /// object does not implement that interface. Nothing else is set up here: every repository
        /// field starts null and is filled only when its property is first read.
        /// </summary>
        public SyncUnitOfWork(SynchronizationContext context) : base((IDatabaseContext)context)
        {
        }

        /// <summary>
        /// First read: _syncRepository is null, so the right side of ?? calls
        /// Repository&lt;ISyncRepository&gt;(), stores the result in the field and yields it as the
        /// property value. Second read: the field is non-null and is returned without calling
        /// Repository&lt;T&gt;() again. If Repository&lt;T&gt;() returned null, the field would
        /// stay null and each read would call it anew.
        /// </summary>
        public ISyncRepository SyncRepository => _syncRepository ?? (_syncRepository = Repository<ISyncRepository>());

        /// <summary>
        /// The type argument given to Repository&lt;T&gt;() equals the property type,
        /// ISynchronizationRepository&lt;OfflineOrderNumber&gt;, because the result is stored
        /// straight into the typed field.
        /// </summary>
        public ISynchronizationRepository<OfflineOrderNumber> OfflineOrderNumberRepository => _offlineOrderNumberRepository ?? (_offlineOrderNumberRepository = Repository<ISynchronizationRepository<OfflineOrderNumber>>());

        /// <summary>
        /// Hands out whatever Repository&lt;IEmployeeToolSelectionRepository&gt;() produced on
        /// first read. Any state that repository object holds therefore lasts as long as this unit
        /// of work.
        /// </summary>
        public IEmployeeToolSelectionRepository EmployeeToolSelectionRepository => _employeeToolSelectionRepository ?? (_employeeToolSelectionRepository = Repository<IEmployeeToolSelectionRepository>());

        /// <summary>
        /// The measurement properties from here through MeasurementToolRepository all return
        /// ISyncNewRepository&lt;T&gt;. Each resolves on its own, so reading MeasurementRepository
        /// leaves MeasurementSetRepository and the rest unresolved.
        /// </summary>
        public ISyncNewRepository<MeasurementBatch> MeasurementBatchRepository => _measurementBatchRepository ?? (_measurementBatchRepository = Repository<ISyncNewRepository<MeasurementBatch>>());

        public ISyncNewRepository<MeasurementConditionFactor> MeasurementConditionFactorRepository => _measurementConditionFactorRepository ?? (_measurementConditionFactorRepository = Repository<ISyncNewRepository<MeasurementConditionFactor>>());

        public ISyncNewRepository<MeasurementCondition> MeasurementConditionRepository => _measurementConditionRepository ?? (_measurementConditionRepository = Repository<ISyncNewRepository<MeasurementCondition>>());

        public ISyncNewRepository<MeasurementField> MeasurementFieldRepository => _measurementFieldRepository ?? (_measurementFieldRepository = Repository<ISyncNewRepository<MeasurementField>>());

        public ISyncNewRepository<MeasurementPoint> MeasurementPointRepository => _measurementPointRepository ?? (_measurementPointRepository = Repository<ISyncNewRepository<MeasurementPoint>>());

        public ISyncNewRepository<MeasurementPointToolRange> MeasurementPointToolRangeRepository => _measurementPointToolRangeRepository ?? (_measurementPointToolRangeRepository = Repository<ISyncNewRepository<MeasurementPointToolRange>>());

        public ISyncNewRepository<MeasurementPointTolerance> MeasurementPointToleranceRepository => _measurementPointToleranceRepository ?? (_measurementPointToleranceRepository = Repository<ISyncNewRepository<MeasurementPointTolerance>>());

        public ISyncNewRepository<Measurement> MeasurementRepository => _measurementRepository ?? (_measurementRepository = Repository<ISyncNewRepository<Measurement>>());

        public ISyncNewRepository<MeasurementSet> MeasurementSetRepository => _measurementSetRepository ?? (_measurementSetRepository = Repository<ISyncNewRepository<MeasurementSet>>());

        public ISyncNewRepository<MeasurementTool> MeasurementToolRepository => _measurementToolRepository ?? (_measurementToolRepository = Repository<ISyncNewRepository<MeasurementTool>>());

        /// <summary>
        /// ServiceOrderItemPart, ServiceOrderItem and ServiceOrderItemField each get their own
        /// cached ISyncNewRepository&lt;T&gt; instance even though they concern related order data.
        /// </summary>
        public ISyncNewRepository<ServiceOrderItemPart> ServiceOrderItemPartRepository => _serviceOrderItemPartRepository ?? (_serviceOrderItemPartRepository = Repository<ISyncNewRepository<ServiceOrderItemPart>>());

        public ISyncNewRepository<ServiceOrderItem> ServiceOrderItemRepository => _serviceOrderItemRepository ?? (_serviceOrderItemRepository = Repository<ISyncNewRepository<ServiceOrderItem>>());

        public ISyncNewRepository<ServiceOrderItemField> ServiceOrderItemFieldRepository => _serviceOrderItemFieldRepository ?? (_serviceOrderItemFieldRepository = Repository<ISyncNewRepository<ServiceOrderItemField>>());

        /// <summary>
        /// Returns a repository of the alias type AssetToolPreference, so callers receive
        /// ISynchronizationRepository of the Assets model ToolPreference. It is a different entity
        /// type from the Tool repositories further down.
        /// </summary>
        public ISynchronizationRepository<AssetToolPreference> ToolPreferenceRepository => _toolPreferenceRepository ?? (_toolPreferenceRepository = Repository<ISynchronizationRepository<AssetToolPreference>>());

        public ISynchronizationRepository<AssetServiceForecast> AssetServiceForecastRepository => _assetServiceForecastRepository ?? (_assetServiceForecastRepository = Repository<ISynchronizationRepository<AssetServiceForecast>>());

        public ISyncNewRepository<ServiceOrderItemTask> ServiceOrderItemTaskRepository => _serviceOrderItemTaskRepository ?? (_serviceOrderItemTaskRepository = Repository<ISyncNewRepository<ServiceOrderItemTask>>());

        /// <summary>
        /// Site uses ISynchronizationRepository&lt;T&gt; although the order properties around it
        /// return ISyncNewRepository&lt;T&gt;. Which of the two a property returns decides the
        /// interface callers work against.
        /// </summary>
        public ISynchronizationRepository<Site> SiteRepository => _siteRepository ?? (_siteRepository = Repository<ISynchronizationRepository<Site>>());

        public ISyncNewRepository<ServiceOrderTask> ServiceOrderTaskRepository => _serviceOrderTaskRepository ?? (_serviceOrderTaskRepository = Repository<ISyncNewRepository<ServiceOrderTask>>());

        /// <summary>
        /// ServiceOrderRepository and ServiceContractRepository both return
        /// ISyncNewRepository&lt;T&gt;. Nothing is created before the first read, so a pass that
        /// touches only orders never resolves the catalog repositories below.
        /// </summary>
        public ISyncNewRepository<ServiceOrder> ServiceOrderRepository => _serviceOrderRepository ?? (_serviceOrderRepository = Repository<ISyncNewRepository<ServiceOrder>>());

        public ISyncNewRepository<ServiceContract> ServiceContractRepository => _serviceContractRepository ?? (_serviceContractRepository = Repository<ISyncNewRepository<ServiceContract>>());

        /// <summary>
        /// Asked for by its dedicated interface. Its backing field is declared near the top with
        /// the other dedicated ones, not beside this property.
        /// </summary>
        public IDeletedEntityLookupRepository DeletedEntityLookupRepository => _deletedEntityLookupRepository ?? (_deletedEntityLookupRepository = Repository<IDeletedEntityLookupRepository>());

        public ISynchronizationRepository<Product> ProductRepository => _productRepository ?? (_productRepository = Repository<ISynchronizationRepository<Product>>());

        /// <summary>
        /// Address uses the ISyncNewRepository&lt;T&gt; shape, like the order data around it, and
        /// is cached separately from SiteRepository.
        /// </summary>
        public ISyncNewRepository<Address> AddressRepository => _addressRepository ?? (_addressRepository = Repository<ISyncNewRepository<Address>>());

        public ISyncNewRepository<ServiceOrderItemStatusHistory> ServiceOrderItemStatusHistoryRepository => _serviceOrderItemStatusHistoryRepository ?? (_serviceOrderItemStatusHistoryRepository = Repository<ISyncNewRepository<ServiceOrderItemStatusHistory>>());

        public ISynchronizationRepository<AssetAttribute> AssetAttributeRepository => _assetAttributeRepository ?? (_assetAttributeRepository = Repository<ISynchronizationRepository<AssetAttribute>>());

        /// <summary>
        /// Reading AssetRepository resolves only the asset repository. AssetAttributeRepository
        /// above and AssetEmployeeRepository below stay null until they are read themselves.
        /// </summary>
        public ISyncNewRepository<Asset> AssetRepository => _assetRepository ?? (_assetRepository = Repository<ISyncNewRepository<Asset>>());

        public ISynchronizationRepository<AssetEmployee> AssetEmployeeRepository => _assetEmployeeRepository ?? (_assetEmployeeRepository = Repository<ISynchronizationRepository<AssetEmployee>>());

        public ISyncNewRepository<AssetServiceRecord> AssetServiceRecordRepository => _assetServiceRecordRepository ?? (_assetServiceRecordRepository = Repository<ISyncNewRepository<AssetServiceRecord>>());

        public ISynchronizationRepository<AssetServiceSchedule> AssetServiceScheduleRepository => _assetServiceScheduleRepository ?? (_assetServiceScheduleRepository = Repository<ISynchronizationRepository<AssetServiceSchedule>>());

        public ISynchronizationRepository<AssetStandard> AssetStandardRepository => _assetStandardRepository ?? (_assetStandardRepository = Repository<ISynchronizationRepository<AssetStandard>>());

        public ISyncNewRepository<AssetVendor> AssetVendorRepository => _assetVendorRepository ?? (_assetVendorRepository = Repository<ISyncNewRepository<AssetVendor>>());

        /// <summary>
        /// The tool properties from here through ToolServiceRecordRepository all return
        /// ISynchronizationRepository&lt;T&gt;. Each tool-related entity, from attributes and
        /// ranges to error corrections and service records, has its own cached repository.
        /// </summary>
        public ISynchronizationRepository<ToolAttribute> ToolAttributeRepository => _toolAttributeRepository ?? (_toolAttributeRepository = Repository<ISynchronizationRepository<ToolAttribute>>());

        public ISynchronizationRepository<ToolRangeAttribute> ToolRangeAttributeRepository => _toolRangeAttributeRepository ?? (_toolRangeAttributeRepository = Repository<ISynchronizationRepository<ToolRangeAttribute>>());

        public ISynchronizationRepository<ToolErrorCorrection> ToolErrorCorrectionRepository => _toolErrorCorrectionRepository ?? (_toolErrorCorrectionRepository = Repository<ISynchronizationRepository<ToolErrorCorrection>>());

        public ISynchronizationRepository<ToolRange> ToolRangeRepository => _toolRangeRepository ?? (_toolRangeRepository = Repository<ISynchronizationRepository<ToolRange>>());

        public ISynchronizationRepository<Tool> ToolRepository => _toolRepository ?? (_toolRepository = Repository<ISynchronizationRepository<Tool>>());

        public ISynchronizationRepository<ToolServiceRecord> ToolServiceRecordRepository => _toolServiceRecordRepository ?? (_toolServiceRecordRepository = Repository<ISynchronizationRepository<ToolServiceRecord>>());

        public ISynchronizationRepository<ClientVendor> ClientVendorRepository => _clientVendorRepository ?? (_clientVendorRepository = Repository<ISynchronizationRepository<ClientVendor>>());

        /// <summary>
        /// Two reads of CompanyRepository on one unit of work return the same object, because the
        /// second read finds the field already set. A second SyncUnitOfWork starts with null fields
        /// and resolves its own.
        /// </summary>
        public ISynchronizationRepository<Company> CompanyRepository => _companyRepository ?? (_companyRepository = Repository<ISynchronizationRepository<Company>>());

        public ISynchronizationRepository<Setting> SettingRepository => _settingRepository ?? (_settingRepository = Repository<ISynchronizationRepository<Setting>>());

        public ISynchronizationRepository<Employee> EmployeeRepository => _employeeRepository ?? (_employeeRepository = Repository<ISynchronizationRepository<Employee>>());

        public ISynchronizationRepository<EnvironmentFactor> EnvironmentFactorRepository => _environmentFactorRepository ?? (_environmentFactorRepository = Repository<ISynchronizationRepository<EnvironmentFactor>>());

        public ISynchronizationRepository<ServiceOrderWorkStatus> ServiceOrderWorkStatusRepository => _serviceOrderWorkStatusRepository ?? (_serviceOrderWorkStatusRepository = Repository<ISynchronizationRepository<ServiceOrderWorkStatus>>());

        public ISynchronizationRepository<ClientServicePricing> ClientServicePricingRepository => _clientServicePricingRepository ?? (_clientServicePricingRepository = Repository<ISynchronizationRepository<ClientServicePricing>>());

        /// <summary>
        /// Report data is spread over several properties: ReportDefinition, ReportVariableValue and
        /// ReportVariant here, and ReportPreference and ReportVariable further down. All return
        /// ISynchronizationRepository&lt;T&gt; and are cached separately.
        /// </summary>
        public ISynchronizationRepository<ReportDefinition> ReportDefinitionRepository => _reportDefinitionRepository ?? (_reportDefinitionRepository = Repository<ISynchronizationRepository<ReportDefinition>>());

        public ISynchronizationRepository<ReportVariableValue> ReportVariableValueRepository => _reportVariableValueRepository ?? (_reportVariableValueRepository = Repository<ISynchronizationRepository<ReportVariableValue>>());

        public ISynchronizationRepository<ReportVariant> ReportVariantRepository => _reportVariantRepository ?? (_reportVariantRepository = Repository<ISynchronizationRepository<ReportVariant>>());

        /// <summary>
        /// The pricing properties for service task price attributes, task prices, levels and charge
        /// prices each resolve their own ISynchronizationRepository&lt;T&gt;. Reading one does not
        /// prepare the others.
        /// </summary>
        public ISynchronizationRepository<ServiceTaskPriceAttribute> ServiceTaskPriceAttributeRepository => _serviceTaskPriceAttributeRepository ?? (_serviceTaskPriceAttributeRepository = Repository<ISynchronizationRepository<ServiceTaskPriceAttribute>>());

        public ISynchronizationRepository<ServiceTaskPrice> ServiceTaskPriceRepository => _serviceTaskPriceRepository ?? (_serviceTaskPriceRepository = Repository<ISynchronizationRepository<ServiceTaskPrice>>());

        public ISynchronizationRepository<ServiceLevel> ServiceLevelRepository => _serviceLevelRepository ?? (_serviceLevelRepository = Repository<ISynchronizationRepository<ServiceLevel>>());

        public ISynchronizationRepository<ServiceChargePrice> ServiceChargePriceRepository => _serviceChargePriceRepository ?? (_serviceChargePriceRepository = Repository<ISynchronizationRepository<ServiceChargePrice>>());

        public ISynchronizationRepository<Parameter> ParameterRepository => _parameterRepository ?? (_parameterRepository = Repository<ISynchronizationRepository<Parameter>>());

        public ISynchronizationRepository<ServiceScheduleSegment> ServiceScheduleSegmentRepository => _serviceScheduleSegmentRepository ?? (_serviceScheduleSegmentRepository = Repository<ISynchronizationRepository<ServiceScheduleSegment>>());

        public ISynchronizationRepository<ServiceCharge> ServiceChargeRepository => _serviceChargeRepository ?? (_serviceChargeRepository = Repository<ISynchronizationRepository<ServiceCharge>>());

        /// <summary>
        /// Grouped here with the ServiceGroup charge, part, report and request properties that
        /// follow, with ServiceTemplateSite among them. Their backing fields are declared near the
        /// end of the field list.
        /// </summary>
        public ISynchronizationRepository<ServiceGroup> ServiceGroupRepository => _serviceGroupRepository ?? (_serviceGroupRepository = Repository<ISynchronizationRepository<ServiceGroup>>());

        public ISynchronizationRepository<ServiceGroupCharge> ServiceGroupChargeRepository => _serviceGroupChargeRepository ?? (_serviceGroupChargeRepository = Repository<ISynchronizationRepository<ServiceGroupCharge>>());

        public ISynchronizationRepository<ServiceTemplateSite> ServiceTemplateSiteRepository => _serviceTemplateSiteRepository ?? (_serviceTemplateSiteRepository = Repository<ISynchronizationRepository<ServiceTemplateSite>>());

        public ISynchronizationRepository<ServiceGroupPart> ServiceGroupPartRepository => _serviceGroupPartRepository ?? (_serviceGroupPartRepository = Repository<ISynchronizationRepository<ServiceGroupPart>>());

        public ISynchronizationRepository<ServiceGroupReport> ServiceGroupReportRepository => _serviceGroupReportRepository ?? (_serviceGroupReportRepository = Repository<ISynchronizationRepository<ServiceGroupReport>>());

        public ISynchronizationRepository<ServiceGroupRequest> ServiceGroupRequestRepository => _serviceGroupRequestRepository ?? (_serviceGroupRequestRepository = Repository<ISynchronizationRepository<ServiceGroupRequest>>());

        /// <summary>
        /// ServiceMeasurementField and ServiceMeasurement are different entity types from the
        /// Measurement* ones above. They use ISynchronizationRepository&lt;T&gt;, not
        /// ISyncNewRepository&lt;T&gt;.
        /// </summary>
        public ISynchronizationRepository<ServiceMeasurementField> ServiceMeasurementFieldRepository => _serviceMeasurementFieldRepository ?? (_serviceMeasurementFieldRepository = Repository<ISynchronizationRepository<ServiceMeasurementField>>());

        public ISynchronizationRepository<ServiceMeasurement> ServiceMeasurementRepository => _serviceMeasurementRepository ?? (_serviceMeasurementRepository = Repository<ISynchronizationRepository<ServiceMeasurement>>());

        public ISynchronizationRepository<ServiceParameter> ServiceParameterRepository => _serviceParameterRepository ?? (_serviceParameterRepository = Repository<ISynchronizationRepository<ServiceParameter>>());

        public ISynchronizationRepository<ServiceTask> ServiceTaskRepository => _serviceTaskRepository ?? (_serviceTaskRepository = Repository<ISynchronizationRepository<ServiceTask>>());

        public ISynchronizationRepository<Certification> CertificationRepository => _certificationRepository ?? (_certificationRepository = Repository<ISynchronizationRepository<Certification>>());

        public ISynchronizationRepository<SiteCertification> SiteCertificationRepository => _siteCertificationRepository ?? (_siteCertificationRepository = Repository<ISynchronizationRepository<SiteCertification>>());

        public ISynchronizationRepository<CertificationCapability> CertificationCapabilityRepository => _certificationCapabilityRepository ?? (_certificationCapabilityRepository = Repository<ISynchronizationRepository<CertificationCapability>>());

        public ISynchronizationRepository<Technique> TechniqueRepository => _techniqueRepository ?? (_techniqueRepository = Repository<ISynchronizationRepository<Technique>>());

        /// <summary>
        /// The qualified Domain.Models.Sites.Environment is written the same way in the property
        /// type, in the type argument to Repository&lt;T&gt;() and in the field. All three must
        /// name one type for the assignment to compile.
        /// </summary>
        public ISynchronizationRepository<Domain.Models.Sites.Environment> EnvironmentRepository => _environmentRepository ?? (_environmentRepository = Repository<ISynchronizationRepository<Domain.Models.Sites.Environment>>());

        public ISynchronizationRepository<UncertaintyBudget> UncertaintyBudgetRepository => _uncertaintyBudgetRepository ?? (_uncertaintyBudgetRepository = Repository<ISynchronizationRepository<UncertaintyBudget>>());

        public ISynchronizationRepository<UncertaintyComponent> UncertaintyComponentRepository => _uncertaintyComponentRepository ?? (_uncertaintyComponentRepository = Repository<ISynchronizationRepository<UncertaintyComponent>>());

        public ISynchronizationRepository<UncertaintyValue> UncertaintyValueRepository => _uncertaintyValueRepository ?? (_uncertaintyValueRepository = Repository<ISynchronizationRepository<UncertaintyValue>>());

        public ISynchronizationRepository<Specification> SpecificationRepository => _specificationRepository ?? (_specificationRepository = Repository<ISynchronizationRepository<Specification>>());

        public ISynchronizationRepository<SpecificationTolerance> SpecificationToleranceRepository => _specificationToleranceRepository ?? (_specificationToleranceRepository = Repository<ISynchronizationRepository<SpecificationTolerance>>());

        public ISynchronizationRepository<StandardGroup> StandardGroupRepository => _standardGroupRepository ?? (_standardGroupRepository = Repository<ISynchronizationRepository<StandardGroup>>());

        public ISynchronizationRepository<Standard> StandardRepository => _standardRepository ?? (_standardRepository = Repository<ISynchronizationRepository<Standard>>());

        public ISynchronizationRepository<ProductStandard> ProductStandardRepository => _productStandardRepository ?? (_productStandardRepository = Repository<ISynchronizationRepository<ProductStandard>>());

        /// <summary>
        /// The service schedule option, parameter override, option parameter, level parameter and
        /// client level parameter properties each hold an independent
        /// ISynchronizationRepository&lt;T&gt;.
        /// </summary>
        public ISynchronizationRepository<ServiceScheduleOption> ServiceScheduleOptionRepository => _serviceScheduleOptionRepository ?? (_serviceScheduleOptionRepository = Repository<ISynchronizationRepository<ServiceScheduleOption>>());

        public ISynchronizationRepository<ServiceParameterOverride> ServiceParameterOverrideRepository => _serviceParameterOverrideRepository ?? (_serviceParameterOverrideRepository = Repository<ISynchronizationRepository<ServiceParameterOverride>>());

        public ISynchronizationRepository<ServiceOptionParameter> ServiceOptionParameterRepository => _serviceOptionParameterRepository ?? (_serviceOptionParameterRepository = Repository<ISynchronizationRepository<ServiceOptionParameter>>());

        public ISynchronizationRepository<ServiceLevelParameter> ServiceLevelParameterRepository => _serviceLevelParameterRepository ?? (_serviceLevelParameterRepository = Repository<ISynchronizationRepository<ServiceLevelParameter>>());

        public ISynchronizationRepository<ClientServiceLevelParameter> ClientServiceLevelParameterRepository => _clientServiceLevelParameterRepository ?? (_clientServiceLevelParameterRepository = Repository<ISynchronizationRepository<ClientServiceLevelParameter>>());

        public ISynchronizationRepository<ServiceType> ServiceTypeRepository => _serviceTypeRepository ?? (_serviceTypeRepository = Repository<ISynchronizationRepository<ServiceType>>());

        public ISynchronizationRepository<ReportPreference> ReportPreferenceRepository => _reportPreferenceRepository ?? (_reportPreferenceRepository = Repository<ISynchronizationRepository<ReportPreference>>());

        public ISynchronizationRepository<ReportVariable> ReportVariableRepository => _reportVariableRepository ?? (_reportVariableRepository = Repository<ISynchronizationRepository<ReportVariable>>());

        public ISynchronizationRepository<Station> StationRepository => _stationRepository ?? (_stationRepository = Repository<ISynchronizationRepository<Station>>());

        public ISynchronizationRepository<ServiceSchedule> ServiceScheduleRepository => _serviceScheduleRepository ?? (_serviceScheduleRepository = Repository<ISynchronizationRepository<ServiceSchedule>>());

        public ISynchronizationRepository<ScheduleCategory> ScheduleCategoryRepository => _scheduleCategoryRepository ?? (_scheduleCategoryRepository = Repository<ISynchronizationRepository<ScheduleCategory>>());

        public ISynchronizationRepository<ServiceOption> ServiceOptionRepository => _serviceOptionRepository ?? (_serviceOptionRepository = Repository<ISynchronizationRepository<ServiceOption>>());

        public ISynchronizationRepository<Sop> SopRepository => _sopRepository ?? (_sopRepository = Repository<ISynchronizationRepository<Sop>>());

        public ISynchronizationRepository<Department> DepartmentRepository => _departmentRepository ?? (_departmentRepository = Repository<ISynchronizationRepository<Department>>());

        public ISynchronizationRepository<EmployeeDepartment> EmployeeDepartmentRepository => _employeeDepartmentRepository ?? (_employeeDepartmentRepository = Repository<ISynchronizationRepository<EmployeeDepartment>>());

        public ISynchronizationRepository<AssetPool> AssetPoolRepository => _assetPoolRepository ?? (_assetPoolRepository = Repository<ISynchronizationRepository<AssetPool>>());

        public ISynchronizationRepository<SopType> SopTypeRepository => _sopTypeRepository ?? (_sopTypeRepository = Repository<ISynchronizationRepository<SopType>>());

        public ISynchronizationRepository<ProductPart> ProductPartRepository => _productPartRepository ?? (_productPartRepository = Repository<ISynchronizationRepository<ProductPart>>());

        public ISynchronizationRepository<ProductPartCompatability> ProductPartCompatabilityRepository => _productPartCompatabilityRepository ?? (_productPartCompatabilityRepository = Repository<ISynchronizationRepository<ProductPartCompatability>>());

        public ISynchronizationRepository<ServiceOrderAssignment> ServiceOrderAssignmentRepository => _serviceOrderAssignmentRepository ?? (_serviceOrderAssignmentRepository = Repository<ISynchronizationRepository<ServiceOrderAssignment>>());

        public ISynchronizationRepository<ProductAttribute> ProductAttributeRepository => _productAttributeRepository ?? (_productAttributeRepository = Repository<ISynchronizationRepository<ProductAttribute>>());

        /// <summary>
        /// Attribute carries its Products namespace in the property type and in the type argument
        /// alike, matching its field.
        /// </summary>
        public ISynchronizationRepository<Domain.Models.Products.Attribute> AttributeRepository => _attributeRepository ?? (_attributeRepository = Repository<ISynchronizationRepository<Domain.Models.Products.Attribute>>());

        public ISynchronizationRepository<ServicePricing> ServicePricingRepository => _servicePricingRepository ?? (_servicePricingRepository = Repository<ISynchronizationRepository<ServicePricing>>());

        public ISynchronizationRepository<AssetArea> AssetAreaRepository => _assetAreaRepository ?? (_assetAreaRepository = Repository<ISynchronizationRepository<AssetArea>>());

        public ISynchronizationRepository<Area> AreaRepository => _areaRepository ?? (_areaRepository = Repository<ISynchronizationRepository<Area>>());

        public ISynchronizationRepository<Classification> ClassificationRepository => _classificationRepository ?? (_classificationRepository = Repository<ISynchronizationRepository<Classification>>());

        public ISynchronizationRepository<Category> CategoryRepository => _categoryRepository ?? (_categoryRepository = Repository<ISynchronizationRepository<Category>>());

        public ISynchronizationRepository<CategoryAlias> CategoryAliasRepository => _categoryAliasRepository ?? (_categoryAliasRepository = Repository<ISynchronizationRepository<CategoryAlias>>());

        public ISynchronizationRepository<Country> CountryRepository => _countryRepository ?? (_countryRepository = Repository<ISynchronizationRepository<Country>>());

        public ISynchronizationRepository<State> StateRepository => _stateRepository ?? (_stateRepository = Repository<ISynchronizationRepository<State>>());

        public ISynchronizationRepository<ToolType> ToolTypeRepository => _toolTypeRepository ?? (_toolTypeRepository = Repository<ISynchronizationRepository<ToolType>>());

        public ISynchronizationRepository<ServiceCategory> ServiceCategoryRepository => _serviceCategoryRepository ?? (_serviceCategoryRepository = Repository<ISynchronizationRepository<ServiceCategory>>());

        public ISynchronizationRepository<ServiceOptionField> ServiceOptionFieldRepository => _serviceOptionFieldRepository ?? (_serviceOptionFieldRepository = Repository<ISynchronizationRepository<ServiceOptionField>>());

        public ISynchronizationRepository<Currency> CurrencyRepository => _currencyRepository ?? (_currencyRepository = Repository<ISynchronizationRepository<Currency>>());

        public ISynchronizationRepository<Manufacturer> ManufacturerRepository => _manufacturerRepository ?? (_manufacturerRepository = Repository<ISynchronizationRepository<Manufacturer>>());

        public ISynchronizationRepository<ConversionRule> ConversionRuleRepository => _conversionRuleRepository ?? (_conversionRuleRepository = Repository<ISynchronizationRepository<ConversionRule>>());

        /// <summary>
        /// The only ISyncNewRepository&lt;T&gt; property among the catalog and lookup properties
        /// around it, in line with Asset and AssetVendor.
        /// </summary>
        public ISyncNewRepository<AssetSystemComponent> AssetSystemComponentRepository => _assetSystemComponentRepository ?? (_assetSystemComponentRepository = Repository<ISyncNewRepository<AssetSystemComponent>>());

        /// <summary>
        /// The item status, prior-next status, current-next status, status employee, workflow and
        /// status attribute properties here all return ISynchronizationRepository&lt;T&gt;.
        /// ServiceOrderItemStatusHistoryRepository above returns ISyncNewRepository&lt;T&gt;
        /// instead.
        /// </summary>
        public ISynchronizationRepository<ServiceOrderItemStatus> ServiceOrderItemStatusRepository => _serviceOrderItemStatusRepository ?? (_serviceOrderItemStatusRepository = Repository<ISynchronizationRepository<ServiceOrderItemStatus>>());

        /// <summary>
        /// ServiceOrderNote breaks that run with ISyncNewRepository&lt;T&gt;, like the other order
        /// data such as ServiceOrder and ServiceOrderItem.
        /// </summary>
        public ISyncNewRepository<ServiceOrderNote> ServiceOrderNoteRepository => _serviceOrderNoteRepository ?? (_serviceOrderNoteRepository = Repository<ISyncNewRepository<ServiceOrderNote>>());

        public ISynchronizationRepository<PriorNextServiceOrderItemStatus> PriorNextServiceOrderItemStatusRepository => _priorNextServiceOrderItemStatusRepository ?? (_priorNextServiceOrderItemStatusRepository = Repository<ISynchronizationRepository<PriorNextServiceOrderItemStatus>>());

        public ISynchronizationRepository<CurrentNextServiceOrderItemStatus> CurrentNextServiceOrderItemStatusRepository => _currentNextServiceOrderItemStatusRepository ?? (_currentNextServiceOrderItemStatusRepository = Repository<ISynchronizationRepository<CurrentNextServiceOrderItemStatus>>());

        public ISynchronizationRepository<ServiceOrderItemStatusEmployee> ServiceOrderItemStatusEmployeeRepository => _serviceOrderItemStatusEmployeeRepository ?? (_serviceOrderItemStatusEmployeeRepository = Repository<ISynchronizationRepository<ServiceOrderItemStatusEmployee>>());

        public ISynchronizationRepository<ServiceOrderWorkflow> ServiceOrderWorkflowRepository => _serviceOrderWorkflowRepository ?? (_serviceOrderWorkflowRepository = Repository<ISynchronizationRepository<ServiceOrderWorkflow>>());

        public ISynchronizationRepository<ServiceOrderItemStatusAttribute> ServiceOrderItemStatusAttributeRepository => _serviceOrderItemStatusAttributeRepository ?? (_serviceOrderItemStatusAttributeRepository = Repository<ISynchronizationRepository<ServiceOrderItemStatusAttribute>>());

        /// <summary>
        /// ServiceAgreement, its items and its options are three separately cached repositories.
        /// ServicePricingSite and SegmentEmployee below follow the same pattern.
        /// </summary>
        public ISynchronizationRepository<ServiceAgreement> ServiceAgreementRepository => _serviceAgreementRepository ?? (_serviceAgreementRepository = Repository<ISynchronizationRepository<ServiceAgreement>>());

        public ISynchronizationRepository<ServiceAgreementItem> ServiceAgreementItemRepository => _serviceAgreementItemRepository ?? (_serviceAgreementItemRepository = Repository<ISynchronizationRepository<ServiceAgreementItem>>());

        public ISynchronizationRepository<ServiceAgreementOption> ServiceAgreementOptionRepository => _serviceAgreementOptionRepository ?? (_serviceAgreementOptionRepository = Repository<ISynchronizationRepository<ServiceAgreementOption>>());

        public ISynchronizationRepository<ServicePricingSite> ServicePricingSiteRepository => _servicePricingSiteRepository ?? (_servicePricingSiteRepository = Repository<ISynchronizationRepository<ServicePricingSite>>());

        public ISynchronizationRepository<SegmentEmployee> SegmentEmployeeRepository => _segmentEmployeeRepository ?? (_segmentEmployeeRepository = Repository<ISynchronizationRepository<SegmentEmployee>>());

        public ISynchronizationRepository<ClientClass> ClientClassRepository => _clientClassRepository ?? (_clientClassRepository = Repository<ISynchronizationRepository<ClientClass>>());

        /// <summary>
        /// Last of the lazy properties. An entity type without a property here can be reached
        /// through GetRepository&lt;TEntity&gt;() below, which does not cache.
        /// </summary>
        public ISynchronizationRepository<ClientArea> ClientAreaRepository => _clientAreaRepository ?? (_clientAreaRepository = Repository<ISynchronizationRepository<ClientArea>>());

        /// <summary>
        /// Resolves ISynchronizationRepository&lt;TEntity&gt; straight from
        /// Core.DependencyInjection.DependencyResolver instead of the inherited
        /// Repository&lt;T&gt;() used by the properties. It stores nothing, so each call asks the
        /// resolver again, and whether two calls give the same object depends on the resolver's
        /// registration. TEntity must derive from Core.Entity.BaseEntity. Only the
        /// ISynchronizationRepository&lt;T&gt; shape comes back, even for entities whose property
        /// returns ISyncNewRepository&lt;T&gt;.
        /// </summary>
        public ISynchronizationRepository<TEntity> GetRepository<TEntity>() where TEntity : Core.Entity.BaseEntity
        {
            // No field on this unit of work is touched. For example, after GetRepository<Site>()
            // the _siteRepository field is still null, and the object returned need not be the one
            // SiteRepository later caches.
            return Core.DependencyInjection.DependencyResolver.Resolve<ISynchronizationRepository<TEntity>>();
        }

        /// <summary>
        /// Returns a new CommittableTransaction on each call; the unit of work keeps no reference
        /// to it. The transaction is not made ambient (Transaction.Current is not set) and is not
        /// tied to the context or repositories here. The caller decides where it applies, must call
        /// Commit() to keep its work, and should dispose it; disposing an uncommitted
        /// CommittableTransaction rolls it back.
        /// </summary>
        public CommittableTransaction BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadCommitted)
        {
            // Only IsolationLevel is set on the options, so Timeout keeps its default. Passing
            // IsolationLevel.Serializable creates a Serializable transaction; calling with no
            // argument gives ReadCommitted. IsolationLevel here is the System.Transactions enum,
            // the type TransactionOptions requires.
            return new CommittableTransaction(new TransactionOptions { IsolationLevel = isolationLevel });
        }
    }
}
