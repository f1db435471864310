/*
 * Holds the relative route paths of the web API as string constants. Nearly all sit under
 * api/sync, with a few under api/, api/user, api/common and api/orders, plus one page path
 * template and one key name. The values are compile-time constants so that SyncExtension can use
 * them directly as switch case labels when it classifies a route. Those switches compare whole
 * strings ordinally, so a route is recognised only when it is passed exactly as written here,
 * casing included. A new route constant has to be added to both SyncExtension switches, or
 * classifying it throws ArgumentException.
 */
namespace Sydabex.Core.Lib.Utils
{
    /// <summary>
    /// Static class with only const string members and no state. C# copies const values into every
    /// assembly that references them at compile time, so a changed value reaches callers only after
    /// they are rebuilt. Turning the members into static readonly fields would stop them compiling
    /// as case labels in SyncExtension.
    /// </summary>
    public static class ApiConstants
    {
        /// <summary>
        /// Routed directly under api/, outside the sync area, yet SyncExtension still classifies
        /// it: not requested separately, but part of internal sync.
        /// </summary>
        public const string Login = "api/login";
        /// <summary>
        /// Its path is api/user/companies, a different string from GetCompanies
        /// (api/sync/companies), so the two never clash as case labels; C# rejects duplicate case
        /// labels at compile time.
        /// </summary>
        public const string Domains = "api/user/companies";
        /// <summary>
        /// Casing is mixed across the sync paths (Schedules here, sites and employees in lower case
        /// further down). Keep each value exactly as it is, because callers classify routes by
        /// ordinal comparison and api/sync/schedules would match nothing.
        /// </summary>
        public const string GetSchedules = "api/sync/Schedules";
        public const string GetScheduleSegments = "api/sync/ScheduleSegments";
        public const string GetScheduleOptions = "api/sync/ScheduleOptions";
        public const string GetAssetSchedules = "api/sync/AssetSchedules";
        /// <summary>
        /// Classified apart from the other schedule routes: this one is not requested separately,
        /// while GetSchedules, GetScheduleSegments, GetAssetSchedules and CrudScheduleCategory are.
        /// </summary>
        public const string GetSegmentEmployees = "api/sync/SegmentEmployees";
        public const string CrudScheduleCategory = "api/sync/ScheduleCategories";
        public const string GetAgreements = "api/sync/Agreements";
        public const string GetAgreementItems = "api/sync/AgreementItems";
        /// <summary>
        /// The path segment is UpdateAgreementItems, not AgreementItems, so it stays distinct from
        /// GetAgreementItems; SyncExtension gives all four agreement routes the same pair of
        /// answers.
        /// </summary>
        public const string PostAgreementItems = "api/sync/UpdateAgreementItems";
        public const string GetAgreementOptions = "api/sync/AgreementOptions";
        public const string GetStandards = "api/sync/Standards";
        public const string GetStandardGroups = "api/sync/StandardGroups";
        public const string GetSpecifications = "api/sync/Specifications";
        public const string GetSpecificationTolerances = "api/sync/SpecificationTolerances";
        public const string GetProductStandards = "api/sync/ProductStandards";
        public const string GetProductAttributes = "api/sync/ProductAttributes";
        public const string GetAttributes = "api/sync/Attributes";
        /// <summary>
        /// SyncExtension splits the product routes: this one, GetGroupedProducts and the two
        /// Sydabex variants are not requested separately, while the client, standard and part
        /// product routes below are.
        /// </summary>
        public const string GetProducts = "api/sync/Products";
        public const string GetGroupedProducts = "api/sync/GroupedProducts";
        public const string GetSydabexProducts = "api/sync/SydabexProducts";
        public const string GetSydabexGroupedProducts = "api/sync/SydabexGroupedProducts";
        public const string GetClientProducts = "api/sync/ClientProducts";
        public const string GetClientGroupedProducts = "api/sync/ClientGroupedProducts";
        public const string GetStandardProducts = "api/sync/StandardProducts";
        public const string GetStandardGroupedProducts = "api/sync/StandardGroupedProducts";
        public const string GetManufacturers = "api/sync/Manufacturers";
        public const string GetProductParts = "api/sync/ProductParts";
        /// <summary>
        /// Sits outside api/sync, under api/common, and is classified like the login and session
        /// routes.
        /// </summary>
        public const string UtcNow = "api/common/utcnow";
        public const string GetDeletedItems = "api/sync/deleteditems";
        public const string GetCategories = "api/sync/categories";
        public const string GetCategoryAliases = "api/sync/CategoryAliases";
        public const string GetCountries = "api/sync/Countries";
        public const string GetStates = "api/sync/States";
        public const string GetParameters = "api/sync/Parameters";
        public const string GetToolTypes = "api/sync/ToolTypes";
        public const string CrudAddresses = "api/sync/addresses";
        public const string GetTechniques = "api/sync/Techniques";
        public const string GetCertificationCapabilities = "api/sync/CertificationCapabilities";
        public const string GetCertifications = "api/sync/Certifications";
        public const string GetSiteCertifications = "api/sync/SiteCertifications";
        public const string GetCompanyAddresses = "api/sync/CompanyAddresses";
        public const string GetClientVendorAddresses = "api/sync/ClientVendorAddresses";
        public const string GetCompanies = "api/sync/companies";
        public const string GetAreas = "api/sync/Areas";
        public const string GetClassifications = "api/sync/Classifications";
        public const string GetWorkStatusLookup = "api/sync/WorkStatusLookup";
        public const string GetDepartments = "api/sync/Departments";
        public const string GetEmployeeDepartments = "api/sync/EmployeeDepartments";
        public const string GetEmployees = "api/sync/employees";
        public const string EmployeeForms = "api/sync/EmployeeForms";
        public const string GetClientVendors = "api/sync/ClientVendors";
        public const string GetClientVendorSites = "api/sync/ClientVendorSites";
        /// <summary>
        /// The path segment repeats the Get prefix, unlike the entity-named sync paths; its client
        /// counterpart GetClientOrdersAndAssetsCount uses the shorter clientOrdersAssetsCount.
        /// </summary>
        public const string GetCompanyOrdersAndAssetsCount = "api/sync/GetCompanyOrdersAndAssetsCount";
        public const string GetCompanyFirstAndLastOrderDates = "api/sync/GetCompanyFirstAndLastOrderDates";
        public const string GetSettings = "api/sync/settings";
        public const string GetServiceOrderWorkflows = "api/sync/ServiceOrderWorkflows";
        public const string GetReportDefinitions = "api/sync/ReportDefinitions";
        public const string GetReportVariants = "api/sync/ReportVariants";
        public const string GetReportPreferences = "api/sync/ReportPreferences";
        public const string GetReportVariableValues = "api/sync/ReportVariableValues";
        public const string GetReportVariables = "api/sync/ReportVariables";
        public const string GetServiceCategories = "api/sync/servicecategories";
        public const string GetServiceOptions = "api/sync/serviceoptions";
        public const string GetServiceLevels = "api/sync/servicelevels";
        public const string GetConversionRules = "api/sync/conversionrules";
        public const string GetServiceTasks = "api/sync/servicetasks";
        public const string GetServiceGroups = "api/sync/servicegroups";
        public const string GetServiceGroupCharges = "api/sync/ServiceGroupCharges";
        public const string GetServiceGroupParts = "api/sync/ServiceGroupParts";
        public const string GetServiceGroupReports = "api/sync/ServiceGroupReports";
        public const string GetServiceGroupRequests = "api/sync/ServiceGroupRequests";
        public const string GetServiceTemplateSites = "api/sync/ServiceTemplateSites";
        public const string GetServiceMeasurements = "api/sync/ServiceMeasurements";
        public const string GetServiceMeasurementFields = "api/sync/ServiceMeasurementFields";
        public const string GetServiceParameters = "api/sync/ServiceParameters";
        public const string GetServiceOptionParameters = "api/sync/ServiceOptionParameters";
        public const string GetServiceLevelParameters = "api/sync/ServiceLevelParameters";
        public const string GetClientServiceLevelParameters = "api/sync/ClientServiceLevelParameters";
        public const string GetServiceParameterOverrides = "api/sync/ServiceParameterOverrides";
        public const string GetServicePricings = "api/sync/ServicePricings";
        public const string GetServicePricingSites = "api/sync/ServicePricingSites";
        public const string GetServiceTaskPrices = "api/sync/ServiceTaskPrices";
        public const string GetServiceTaskPriceAttributes = "api/sync/ServiceTaskPriceAttributes";
        public const string GetServicePartPrices = "api/sync/ServicePartPrices";
        public const string GetClientServicePricings = "api/sync/ClientServicePricings";
        public const string GetCompanyServicePricings = "api/sync/CompanyServicePricings";
        public const string GetServiceTypes = "api/sync/ServiceTypes";
        public const string GetCurrencies = "api/sync/Currencies";
        public const string GetServiceOptionFields = "api/sync/ServiceOptionFields";
        public const string GetSiteAddresses = "api/sync/SiteAddresses";
        public const string GetSites = "api/sync/sites";
        public const string GetEnvironments = "api/sync/Environments";
        public const string GetEnvironmentFactors = "api/sync/EnvironmentFactors";
        public const string GetStations = "api/sync/Stations";
        public const string GetUncertaintyBudgets = "api/sync/UncertaintyBudgets";
        public const string GetUncertaintyComponents = "api/sync/UncertaintyComponents";
        public const string GetUncertaintyValues = "api/sync/UncertaintyValues";
        public const string GetAssetAttributes = "api/sync/AssetAttributes";
        public const string GetToolAttributes = "api/sync/ToolAttributes";
        public const string CrudAssets = "api/sync/assets";
        public const string GetAssetEmployees = "api/sync/AssetEmployees";
        public const string GetAssetStandards = "api/sync/AssetStandards";
        public const string GetAssetPools = "api/sync/AssetPools";
        public const string CrudAssetServiceRecords = "api/sync/assetservicerecords";
        public const string GetSops = "api/sync/Sops";
        public const string GetSopTypes = "api/sync/SopTypes";
        public const string GetTools = "api/sync/Tools";
        public const string GetToolServiceRecords = "api/sync/ToolServiceRecords";
        public const string GetToolPreferences = "api/sync/ToolPreferences";
        public const string GetToolRanges = "api/sync/ToolRanges";
        public const string GetToolRangeAttributes = "api/sync/ToolRangeAttributes";
        public const string GetToolErrorCorrections = "api/sync/ToolErrorCorrections";
        public const string CrudAssetVendors = "api/sync/AssetVendors";
        public const string AssetVendorForms = "api/sync/AssetVendorForms";
        public const string GetAssetAreas = "api/sync/AssetAreas";
        public const string CrudAssetSystemComponents = "api/sync/AssetSystemComponents";
        public const string GetAssetServiceForecasts = "api/sync/AssetServiceForecasts";
        public const string PostServiceOrderForms = "api/sync/ServiceOrderForms";
        public const string GetOrderTransitions = "api/sync/serviceordertransitions";
        public const string CrudServiceOrders = "api/sync/serviceorders";
        public const string GetOrderAssignments = "api/sync/OrderAssignments";
        public const string CrudServiceOrderItems = "api/sync/serviceorderitems";
        public const string CrudServiceOrderNotes = "api/sync/serviceordernotes";
        public const string CrudServiceOrderItemFields = "api/sync/serviceorderitemfields";
        public const string GetOrderAddresses = "api/sync/OrderAddresses";
        public const string CrudServiceOrderTasks = "api/sync/serviceordertasks";
        public const string CrudServiceOrderItemTasks = "api/sync/serviceorderitemtasks";
        public const string CrudServiceOrderItemParts = "api/sync/serviceorderitemparts";
        public const string CrudServiceContracts = "api/sync/ServiceContracts";
        public const string GetServiceCharges = "api/sync/ServiceCharges";
        public const string GetServiceChargePrices = "api/sync/ServiceChargePrices";
        /// <summary>
        /// Under api/orders rather than api/sync, and classified as not requested separately,
        /// unlike PostReadyOrders, the other api/orders route.
        /// </summary>
        public const string GetOrderNumbers = "api/orders/requestofflinenumbers";
        /// <summary>
        /// A page path, not an API route: it starts with a slash and carries a composite-format
        /// placeholder. For example, string.Format(OpenServiceOrderUrl, 42) yields
        /// /work/Orders/Info/42. SyncExtension matches only this raw template; the formatted path
        /// is not listed there and throws.
        /// </summary>
        public const string OpenServiceOrderUrl = "/work/Orders/Info/{0}";
        public const string PostReadyOrders = "api/orders/readyorders";
        /// <summary>
        /// Begins with lower-case serviceOrder, while the five status routes after it begin with an
        /// upper-case ServiceOrder; each spelling must be kept because matching is case-sensitive.
        /// </summary>
        public const string CrudServiceOrderItemStatusHistory = "api/sync/serviceOrderItemStatusHistory";
        public const string CrudServiceOrderItemStatus = "api/sync/ServiceOrderItemStatus";
        public const string CrudCurrentNextServiceOrderItemStatus = "api/sync/CurrentNextServiceOrderItemStatus";
        public const string CrudPriorNextServiceOrderItemStatus = "api/sync/PriorNextServiceOrderItemStatus";
        public const string CrudServiceOrderItemStatusAttribute = "api/sync/ServiceOrderItemStatusAttribute";
        public const string CrudServiceOrderItemStatusEmployee = "api/sync/ServiceOrderItemStatusEmployee";
        /// <summary>
        /// The measurement paths are lower case apart from measurementSets and measurementFields.
        /// SyncExtension marks every one of them except measurementforms as requested separately.
        /// </summary>
        public const string CrudMeasurements = "api/sync/measurements";
        public const string PostMeasurementForms = "api/sync/measurementforms";
        public const string CrudMeasurementBatches = "api/sync/measurementbatches";
        public const string CrudMeasurementTools = "api/sync/measurementtools";
        /// <summary>
        /// A separate string from CrudMeasurementTools, so it needs its own case labels, though
        /// both SyncExtension methods give the two routes the same answers.
        /// </summary>
        public const string MeasurementToolsSlave = "api/sync/slavemeasurementtools";
        public const string CrudMeasurementConditions = "api/sync/measurementconditions";
        public const string CrudMeasurementConditionFactors = "api/sync/measurementconditionfactors";
        public const string CrudMeasurementPoints = "api/sync/measurementpoints";
        public const string CrudMeasurementPointTolerances = "api/sync/measurementpointtolerances";
        public const string CrudMeasurementPointToolRanges = "api/sync/measurementpointtoolranges";
        public const string CrudMeasurementSets = "api/sync/measurementSets";
        public const string CrudMeasurementFields = "api/sync/measurementFields";
        public const string CrudEmployeeToolSelections = "api/sync/employeetoolselections";
        /// <summary>
        /// The five client company routes are classified alike except
        /// clientCompanyWithAssignedOrders, the only one of them requested separately.
        /// </summary>
        public const string GetClientCompanyNames = "api/sync/clientCompanyNames";
        public const string GetClientCompanyWithAssignedOrders = "api/sync/clientCompanyWithAssignedOrders";
        public const string GetClientOrdersAndAssetsCount = "api/sync/clientOrdersAssetsCount";
        public const string GetEmployeeAssignedOrdersCount = "api/sync/employeeAssignedClientOrdersCount";
        public const string GetFirstAndLastClientOrderDates = "api/sync/firstAndLastClientOrderDates";
        public const string GetClientClasses = "api/sync/ClientClasses";
        public const string GetClientAreas = "api/sync/ClientAreas";
        /// <summary>
        /// Not a route but a bare key name with no api/ prefix. Neither SyncExtension method lists
        /// it, so calling either one on it throws ArgumentException.
        /// </summary>
        public const string VersionCodeKeyName = "versioncode";
        /// <summary>
        /// The two reservation posts, the collision query and the reservation delete are classified
        /// alike: not requested separately, and part of internal sync.
        /// </summary>
        public const string PostServiceOrderFormDataReservation = "api/sync/ServiceOrderFormDataReservation";
        public const string PostMeasurementFormDataReservation = "api/sync/MeasurementFormDataReservation";
        public const string GetDataCollisions = "api/sync/DataCollisions";
        public const string DeleteDataReservation = "api/sync/DeleteDataReservation";
        /// <summary>
        /// The four session paths share a prefix but are matched as whole strings. Each therefore
        /// needs its own case label, and a longer path such as api/sync/Sessions/Start/1 matches
        /// none of them.
        /// </summary>
        public const string Sessions = "api/sync/Sessions";
        public const string SessionsStart = "api/sync/Sessions/Start";
        public const string SessionsStop = "api/sync/Sessions/Stop";
        public const string SessionsActive = "api/sync/Sessions/Active";
    }
}
