/*
 * Maps each kind of synchronized data to the local store that handles it, through three
 * independent lookups. The deletion lookup switches on a server category and returns a removal
 * store held by the unit of work, or null when the category is skipped or unknown. The two write
 * lookups switch on the simple name of an entity Type. One returns a repository property of the
 * unit of work; the other constructs a new generic repository over a caller-supplied
 * SynchronizationContext. The class has no fields, so calls share nothing but the objects passed
 * in and need no order. The three lists overlap only in part, so a type can be writable through
 * one path without being removable, or the reverse.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Logging;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Mobile.Synchronization.Storage.Repositories;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
using System;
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

namespace Sydabex.Mobile.Synchronization.Storage.Extensions
{
    /// <summary>
    /// Extension methods on ISyncUnitOfWork that translate a server deletion category or an entity
    /// type into the local store that handles it. All three lists are kept by hand. Adding a synced
    /// entity means adding it to each method that should support it, and its absence shows up only
    /// at run time, as a null, a warning or an ArgumentException.
    /// </summary>
    public static class SyncUnitOfWorkExtension
    {
        /// <summary>
        /// Returns the store that applies the server's deletions for one category, or null when the
        /// category has no local store. Callers must check for null before using the result. Only
        /// unknown values reach the default branch and get logged; the long list of known skips
        /// returns null without a log entry. Adding a new enum member without a case here puts it
        /// in the logged branch, so a new category should be placed in either the skip list or the
        /// mapped list.
        /// </summary>
        public static IRemoveServerDeletedEntities GetRepositorySource(this ISyncUnitOfWork uow, DeletedItemLookup lookup)
        {
            // Each case returns at once, so the order of the cases does not matter. A category may
            // appear only once, because C# rejects duplicate case labels at compile time.
            switch (lookup)
            {
                // Every category in this group is known and deliberately has no local deletion
                // store. Server deletions for these are dropped silently. Several of them, such as
                // Country, Employee, Setting and Currency, still get a store in the add overloads,
                // so rows of these types can be written locally but are never removed here. To
                // make deletions apply to one of them, move its label into the mapped part below.
                case DeletedItemLookup.AssetEmployee:
                // CompanyLookup is skipped for deletions here, yet both Type-keyed overloads below
                // answer a type named CompanyLookup with the ServiceOrderWorkStatus store.
                // Deletions sent under the CompanyLookup category therefore reach no store at all.
                // Only deletions sent under ServiceOrderWorkStatus touch that shared store.
                case DeletedItemLookup.CompanyLookup:
                // ConversionRule, Currency, Manufacturer, SiteCertification,
                // SpecificationTolerance and ToolType each have a unit-of-work repository that the
                // write overload returns, so the stores exist. Their place in this group is the
                // only thing keeping server deletions away from those stores. For example, a
                // ToolType deleted on the server stays in place locally, while Tool, ToolRange and
                // ToolAttribute deletions are applied.
                case DeletedItemLookup.ConversionRule:
                case DeletedItemLookup.Currency:
                case DeletedItemLookup.Manufacturer:
                case DeletedItemLookup.SiteCertification:
                case DeletedItemLookup.SpecificationTolerance:
                case DeletedItemLookup.ToolType:
                // No unit-of-work property is read anywhere in this class for the three
                // ServiceAgreement categories. Items of these types are written only through the
                // context-based overload, which builds a SynchronizationRepository for each.
                // Moving one of them into the mapped part would also need a matching
                // ISyncUnitOfWork property whose type implements IRemoveServerDeletedEntities.
                case DeletedItemLookup.ServiceAgreement:
                case DeletedItemLookup.ServiceAgreementItem:
                case DeletedItemLookup.ServiceAgreementOption:
                // ServiceCategory, ServiceGroup, ServiceLevel and ServiceOptionField are skipped,
                // while categories with related names are mapped below: the four ServiceGroup
                // categories (Charge, Part, Report and Request), ServiceLevelParameter,
                // ClientServiceLevelParameter and ServiceOption. A server deletion of a
                // ServiceGroupPart row is applied locally, but a deletion of a ServiceGroup row is
                // dropped here.
                case DeletedItemLookup.ServiceCategory:
                case DeletedItemLookup.ServiceGroup:
                case DeletedItemLookup.ServiceLevel:
                case DeletedItemLookup.ServiceOptionField:
                // ServiceOrderItemStatusHistory is the one status category skipped.
                // ServiceOrderItemStatus, its Attribute and Employee variants, and the CurrentNext
                // and PriorNext categories are all mapped below. History rows can still be written
                // through both Type-keyed overloads, so entries added locally are never removed by
                // this method.
                case DeletedItemLookup.ServiceOrderItemStatusHistory:
                // SegmentEmployee is skipped while ServiceScheduleSegment and ServiceSchedule are
                // mapped below. Removing a segment on the server therefore routes no
                // SegmentEmployee deletion through this method.
                case DeletedItemLookup.SegmentEmployee:
                // EmployeeEducation, ProductPrice, and the ServiceOrderEvent and
                // ServiceContractEvent categories that follow have no case in either Type-keyed
                // overload. This class offers neither a write store nor a removal store for types
                // with those names. An entity type named ProductPrice, for example, makes both
                // write overloads throw ArgumentException.
                case DeletedItemLookup.EmployeeEducation:
                case DeletedItemLookup.ProductPrice:
                case DeletedItemLookup.ServiceOrderEvent:
                case DeletedItemLookup.ServiceOrderEventField:
                case DeletedItemLookup.ServiceContractEvent:
                case DeletedItemLookup.ServiceOrderEventHistory:
                case DeletedItemLookup.ServiceOrderEventStatusAttribute:
                case DeletedItemLookup.ServiceOrderEventStatusEmployee:
                case DeletedItemLookup.ServiceOrderEventStatusEmployeePayroll:
                case DeletedItemLookup.ServiceOrderEventWorkflow:
                case DeletedItemLookup.ServiceOrderEventWorkStatus:
                // AssetServiceForecast deletions are dropped here. Of the two write overloads,
                // only the context-based one handles the type, so forecast rows come in only
                // through a freshly built SynchronizationRepository and are never removed by this
                // pass.
                case DeletedItemLookup.AssetServiceForecast:
                // Parameter, State, Company and ClientClass sit in this group with Country and
                // Employee, although the write overload returns ParameterRepository,
                // StateRepository, CompanyRepository and ClientClassRepository for them. Related
                // categories are treated differently: EmployeeDepartment and ServiceParameter are
                // mapped below, while Employee and Parameter are not.
                case DeletedItemLookup.Country:
                case DeletedItemLookup.Parameter:
                case DeletedItemLookup.State:
                case DeletedItemLookup.Company:
                case DeletedItemLookup.ClientClass:
                case DeletedItemLookup.Employee:
                case DeletedItemLookup.Setting:
                // ServicePricingSite and OfflineOrderNumber also have unit-of-work write stores.
                // ServicePricing and ClientServicePricing are mapped below, so a removed pricing
                // row is deleted locally but a removed ServicePricingSite row is not.
                case DeletedItemLookup.ServicePricingSite:
                case DeletedItemLookup.OfflineOrderNumber:
                // ScheduleCategory and ServiceOrderWorkflow are written only by the context-based
                // overload. Their deletions stop here, so rows written through that overload are
                // not removed by this pass.
                case DeletedItemLookup.ScheduleCategory:
                case DeletedItemLookup.ServiceOrderWorkflow:
                // From Client to the end of this group, no category appears in either Type-keyed
                // overload, so this class offers no store for types with these names. Several are
                // close to mapped names. Client is skipped while ClientVendor, ClientArea,
                // ClientServicePricing and ClientServiceLevelParameter are mapped. Location, Room
                // and Warehouse are skipped while Area, AssetArea and ClientArea are mapped.
                case DeletedItemLookup.Client:
                case DeletedItemLookup.Vendor:
                case DeletedItemLookup.Contact:
                case DeletedItemLookup.Invoice:
                case DeletedItemLookup.InvoiceItem:
                case DeletedItemLookup.Payment:
                case DeletedItemLookup.Quote:
                case DeletedItemLookup.QuoteItem:
                case DeletedItemLookup.Document:
                case DeletedItemLookup.Note:
                case DeletedItemLookup.Attachment:
                case DeletedItemLookup.Location:
                case DeletedItemLookup.Room:
                case DeletedItemLookup.Shipment:
                case DeletedItemLookup.ShipmentItem:
                case DeletedItemLookup.PurchaseOrder:
                case DeletedItemLookup.PurchaseOrderItem:
                case DeletedItemLookup.Inventory:
                case DeletedItemLookup.InventoryItem:
                case DeletedItemLookup.Warehouse:
                case DeletedItemLookup.Supplier:
                case DeletedItemLookup.Tax:
                case DeletedItemLookup.Discount:
                // Report is skipped as a category, while ReportDefinition, ReportVariant,
                // ReportPreference, ReportVariable and ReportVariableValue each map to their own
                // store below. Matching is by exact enum member, so a deletion sent as Report
                // reaches none of those stores.
                case DeletedItemLookup.Report:
                case DeletedItemLookup.Notification:
                case DeletedItemLookup.Alert:
                case DeletedItemLookup.Form:
                case DeletedItemLookup.FormField:
                case DeletedItemLookup.ClientContact:
                // EmployeeCertification is skipped, while Certification and
                // CertificationCapability are mapped below and SiteCertification is skipped above.
                // All labels in this group share the single return that follows, so adding a label
                // anywhere in the group is enough to skip another category.
                case DeletedItemLookup.EmployeeCertification:
                    // The null here tells the caller "skip, nothing to remove". It does not mean
                    // the lookup failed, which is why no warning is logged.
                    return null;
                // From here on, each category maps to the repository of the same name on the unit
                // of work. The returned object must implement IRemoveServerDeletedEntities, so a
                // repository that lacks that interface will not compile in this position.
                case DeletedItemLookup.Product:
                    // Every property returned in this mapped part except
                    // ServiceTemplateSiteRepository is also returned by the unit-of-work write
                    // overload for the same name, for example ProductRepository for
                    // typeof(Product). The declared type of each such property must therefore
                    // convert implicitly to both IRemoveServerDeletedEntities and
                    // IAddSynchronized, or one of the two methods stops compiling.
                    return uow.ProductRepository;
                case DeletedItemLookup.Site:
                    return uow.SiteRepository;
                case DeletedItemLookup.ServiceTaskPriceAttribute:
                    return uow.ServiceTaskPriceAttributeRepository;
                case DeletedItemLookup.AssetAttribute:
                    return uow.AssetAttributeRepository;
                case DeletedItemLookup.StandardGroup:
                    return uow.StandardGroupRepository;
                case DeletedItemLookup.ServiceChargePrice:
                    return uow.ServiceChargePriceRepository;
                case DeletedItemLookup.ServiceCharge:
                    return uow.ServiceChargeRepository;
                case DeletedItemLookup.ServiceScheduleOption:
                    return uow.ServiceScheduleOptionRepository;
                case DeletedItemLookup.ServiceMeasurement:
                    return uow.ServiceMeasurementRepository;
                case DeletedItemLookup.ServiceMeasurementField:
                    return uow.ServiceMeasurementFieldRepository;
                case DeletedItemLookup.ServiceParameter:
                    return uow.ServiceParameterRepository;
                case DeletedItemLookup.ServiceParameterOverride:
                    return uow.ServiceParameterOverrideRepository;
                case DeletedItemLookup.ServiceOptionParameter:
                    return uow.ServiceOptionParameterRepository;
                case DeletedItemLookup.ServiceLevelParameter:
                    return uow.ServiceLevelParameterRepository;
                case DeletedItemLookup.ClientServiceLevelParameter:
                    return uow.ClientServiceLevelParameterRepository;
                case DeletedItemLookup.ServiceType:
                    return uow.ServiceTypeRepository;
                case DeletedItemLookup.ReportDefinition:
                    return uow.ReportDefinitionRepository;
                case DeletedItemLookup.ReportVariant:
                    return uow.ReportVariantRepository;
                case DeletedItemLookup.ReportPreference:
                    return uow.ReportPreferenceRepository;
                case DeletedItemLookup.ReportVariableValue:
                    return uow.ReportVariableValueRepository;
                case DeletedItemLookup.ReportVariable:
                    return uow.ReportVariableRepository;
                case DeletedItemLookup.AssetServiceSchedule:
                    return uow.AssetServiceScheduleRepository;
                case DeletedItemLookup.Specification:
                    return uow.SpecificationRepository;
                case DeletedItemLookup.Measurement:
                    return uow.MeasurementRepository;
                case DeletedItemLookup.ServiceOrderWorkStatus:
                    return uow.ServiceOrderWorkStatusRepository;
                case DeletedItemLookup.MeasurementCondition:
                    return uow.MeasurementConditionRepository;
                case DeletedItemLookup.ServiceOrderItem:
                    return uow.ServiceOrderItemRepository;
                case DeletedItemLookup.ServiceOrderItemField:
                    return uow.ServiceOrderItemFieldRepository;
                case DeletedItemLookup.ServiceOrderItemPart:
                    return uow.ServiceOrderItemPartRepository;
                case DeletedItemLookup.ServiceOrderItemTask:
                    return uow.ServiceOrderItemTaskRepository;
                case DeletedItemLookup.Station:
                    // Among the categories whose names contain Site, only Site and
                    // ServiceTemplateSite are mapped. SiteCertification and ServicePricingSite are
                    // in the skip group, so their local rows outlive server deletions.
                    return uow.StationRepository;
                case DeletedItemLookup.ServiceScheduleSegment:
                    return uow.ServiceScheduleSegmentRepository;
                case DeletedItemLookup.ServiceSchedule:
                    return uow.ServiceScheduleRepository;
                case DeletedItemLookup.ServiceOption:
                    return uow.ServiceOptionRepository;
                case DeletedItemLookup.ServiceTask:
                    return uow.ServiceTaskRepository;
                case DeletedItemLookup.ServiceOrderTask:
                    return uow.ServiceOrderTaskRepository;
                case DeletedItemLookup.Tool:
                    return uow.ToolRepository;
                case DeletedItemLookup.ToolServiceRecord:
                    return uow.ToolServiceRecordRepository;
                case DeletedItemLookup.ToolRange:
                    return uow.ToolRangeRepository;
                case DeletedItemLookup.ToolErrorCorrection:
                    return uow.ToolErrorCorrectionRepository;
                case DeletedItemLookup.Sop:
                    return uow.SopRepository;
                case DeletedItemLookup.Department:
                    return uow.DepartmentRepository;
                case DeletedItemLookup.EmployeeDepartment:
                    return uow.EmployeeDepartmentRepository;
                case DeletedItemLookup.AssetPool:
                    return uow.AssetPoolRepository;
                case DeletedItemLookup.ProductStandard:
                    return uow.ProductStandardRepository;
                case DeletedItemLookup.Standard:
                    return uow.StandardRepository;
                case DeletedItemLookup.AssetStandard:
                    return uow.AssetStandardRepository;
                case DeletedItemLookup.UncertaintyComponent:
                    return uow.UncertaintyComponentRepository;
                case DeletedItemLookup.UncertaintyBudget:
                    return uow.UncertaintyBudgetRepository;
                case DeletedItemLookup.UncertaintyValue:
                    return uow.UncertaintyValueRepository;
                case DeletedItemLookup.AssetServiceRecord:
                    return uow.AssetServiceRecordRepository;
                case DeletedItemLookup.ServiceOrder:
                    return uow.ServiceOrderRepository;
                case DeletedItemLookup.Address:
                    return uow.AddressRepository;
                case DeletedItemLookup.SopType:
                    return uow.SopTypeRepository;
                case DeletedItemLookup.Asset:
                    // Asset is mapped, and so are AssetAttribute, AssetPool, AssetStandard,
                    // AssetServiceRecord, AssetServiceSchedule, AssetVendor, AssetArea and
                    // AssetSystemComponent. AssetEmployee and AssetServiceForecast are skipped.
                    // Through this method, rows of each asset category are removed only when the
                    // server sends a deletion under that category's own label.
                    return uow.AssetRepository;
                case DeletedItemLookup.MeasurementSet:
                    return uow.MeasurementSetRepository;
                case DeletedItemLookup.MeasurementBatch:
                    return uow.MeasurementBatchRepository;
                case DeletedItemLookup.MeasurementPoint:
                    return uow.MeasurementPointRepository;
                case DeletedItemLookup.MeasurementPointToolRange:
                    return uow.MeasurementPointToolRangeRepository;
                case DeletedItemLookup.MeasurementPointTolerance:
                    return uow.MeasurementPointToleranceRepository;
                case DeletedItemLookup.ServiceContract:
                    return uow.ServiceContractRepository;
                case DeletedItemLookup.ProductPart:
                    return uow.ProductPartRepository;
                case DeletedItemLookup.MeasurementTool:
                    return uow.MeasurementToolRepository;
                case DeletedItemLookup.MeasurementField:
                    return uow.MeasurementFieldRepository;
                // The spelling "Compatability" matches the enum member, the entity type and the
                // repository property. Renaming only one of them breaks this mapping.
                case DeletedItemLookup.ProductPartCompatability:
                    return uow.ProductPartCompatabilityRepository;
                case DeletedItemLookup.ServiceOrderAssignment:
                    return uow.ServiceOrderAssignmentRepository;
                case DeletedItemLookup.Environment:
                    return uow.EnvironmentRepository;
                case DeletedItemLookup.EnvironmentFactor:
                    return uow.EnvironmentFactorRepository;
                case DeletedItemLookup.MeasurementConditionFactor:
                    return uow.MeasurementConditionFactorRepository;
                case DeletedItemLookup.ProductAttribute:
                    return uow.ProductAttributeRepository;
                case DeletedItemLookup.ToolAttribute:
                    return uow.ToolAttributeRepository;
                case DeletedItemLookup.ToolRangeAttribute:
                    return uow.ToolRangeAttributeRepository;
                case DeletedItemLookup.EmployeeToolSelection:
                    // Deletions for EmployeeToolSelection go through the unit of work's property.
                    // The context-based write overload builds a new
                    // EmployeeToolSelectionRepository with the new operator, so writes through
                    // that overload and removals here never use the same repository object.
                    return uow.EmployeeToolSelectionRepository;
                case DeletedItemLookup.ClientVendor:
                    return uow.ClientVendorRepository;
                case DeletedItemLookup.Attribute:
                    // The label is qualified by the enum type, so no namespace is needed here to
                    // keep it apart from System.Attribute, unlike the Type-keyed overloads.
                    return uow.AttributeRepository;
                case DeletedItemLookup.CertificationCapability:
                    return uow.CertificationCapabilityRepository;
                case DeletedItemLookup.Certification:
                    return uow.CertificationRepository;
                case DeletedItemLookup.Technique:
                    return uow.TechniqueRepository;
                case DeletedItemLookup.AssetVendor:
                    return uow.AssetVendorRepository;
                case DeletedItemLookup.ServicePricing:
                    return uow.ServicePricingRepository;
                case DeletedItemLookup.ClientServicePricing:
                    return uow.ClientServicePricingRepository;
                case DeletedItemLookup.ServiceTaskPrice:
                    return uow.ServiceTaskPriceRepository;
                case DeletedItemLookup.AssetArea:
                    return uow.AssetAreaRepository;
                case DeletedItemLookup.Area:
                    return uow.AreaRepository;
                case DeletedItemLookup.Classification:
                    return uow.ClassificationRepository;
                case DeletedItemLookup.Category:
                    return uow.CategoryRepository;
                case DeletedItemLookup.ClientArea:
                    return uow.ClientAreaRepository;
                case DeletedItemLookup.CategoryAlias:
                    return uow.CategoryAliasRepository;
                case DeletedItemLookup.ToolPreference:
                    return uow.ToolPreferenceRepository;
                case DeletedItemLookup.AssetSystemComponent:
                    return uow.AssetSystemComponentRepository;
                case DeletedItemLookup.ServiceTemplateSite:
                    // ServiceTemplateSite is the only mapped category whose property the
                    // unit-of-work write overload does not return. Deleting through this store
                    // works, but passing typeof(ServiceTemplateSite) to that overload throws
                    // ArgumentException("ServiceTemplateSite"). New rows of this type arrive only
                    // through the context-based overload, on a repository instance separate from
                    // this one.
                    return uow.ServiceTemplateSiteRepository;
                case DeletedItemLookup.ServiceGroupCharge:
                    return uow.ServiceGroupChargeRepository;
                case DeletedItemLookup.ServiceGroupPart:
                    return uow.ServiceGroupPartRepository;
                case DeletedItemLookup.ServiceGroupReport:
                    return uow.ServiceGroupReportRepository;
                case DeletedItemLookup.ServiceGroupRequest:
                    return uow.ServiceGroupRequestRepository;
                case DeletedItemLookup.ServiceOrderItemStatus:
                    return uow.ServiceOrderItemStatusRepository;
                case DeletedItemLookup.ServiceOrderItemStatusAttribute:
                    return uow.ServiceOrderItemStatusAttributeRepository;
                case DeletedItemLookup.CurrentNextServiceOrderItemStatus:
                    return uow.CurrentNextServiceOrderItemStatusRepository;
                case DeletedItemLookup.PriorNextServiceOrderItemStatus:
                    return uow.PriorNextServiceOrderItemStatusRepository;
                case DeletedItemLookup.ServiceOrderItemStatusEmployee:
                    // This is the last mapped case. Every label back to Product ends in its own
                    // return, so no case can fall into the default branch.
                    return uow.ServiceOrderItemStatusEmployeeRepository;

                // Reached for enum values not listed above, including integers cast to the enum
                // that match no named member. The "G" format prints the member name, or the plain
                // number when no member matches, so the warning still shows which value arrived.
                // The logger is fetched from the container on every call here, so this branch
                // depends on ILoggingUtils being registered. Returning null instead of throwing
                // lets one unexpected category be skipped without aborting the rest of the
                // deletion pass.
                default:
                    // Every call with an unknown value logs again, so the same unmapped category
                    // sent many times in one pass produces one warning per call.
                    DependencyResolver.Resolve<ILoggingUtils>().LogWarn($"Lookup {lookup:G} is not implemented");
                    // Callers get the same null for a logged unknown category as for a skipped
                    // one, so the log entry is the only place where the two cases differ.
                    return null;
            }

        }


        /// <summary>
        /// Returns the unit-of-work repository that stores synchronized items of the given entity
        /// type. The match uses only Type.Name, the simple name without namespace or generic
        /// arguments. Two entity types with the same simple name in different namespaces would
        /// therefore resolve to the same repository. A null entityType fails with
        /// NullReferenceException when Name is read, before the switch runs. Any type not listed
        /// throws ArgumentException, so every synced entity type must appear here or the write of
        /// that batch stops.
        /// </summary>
        public static IAddSynchronized GetRepositorySource(this ISyncUnitOfWork uow, Type entityType)
        {
            // Matching by name rather than by Type lets the cases use nameof constants, which a C#
            // switch requires, since it accepts only compile-time constants. The comparison is
            // ordinal and case-sensitive.
            var name = entityType.Name;

            // Each label is a nameof expression, so renaming an entity class updates its label
            // automatically. Renaming a repository property still has to be done by hand.
            switch (name)
            {
                // Cases compare strings, so two entity types with the same simple name could not
                // both be listed: C# rejects duplicate constant case values in a string switch
                // too. Every branch returns a property read from uow, so nothing is built here.
                // The caller gets whatever instance the unit of work exposes at that moment.
                case nameof(Asset):
                    return uow.AssetRepository;
                case nameof(AssetArea):
                    return uow.AssetAreaRepository;
                case nameof(AssetAttribute):
                    return uow.AssetAttributeRepository;
                case nameof(AssetPool):
                    return uow.AssetPoolRepository;
                case nameof(AssetEmployee):
                    // The cases returned here but never by the deletion overload are
                    // AssetEmployee, Country, Parameter, State, ToolType, SiteCertification,
                    // Company, ClientClass, Employee, CompanyLookup, Setting, ServiceCategory,
                    // ServiceGroup, ServiceLevel, ServiceOptionField, ServicePricingSite,
                    // OfflineOrderNumber, Currency, Manufacturer, SegmentEmployee,
                    // SpecificationTolerance, ConversionRule and ServiceOrderItemStatusHistory.
                    // Rows of these types are written through their stores but never removed by
                    // the deletion lookup.
                    return uow.AssetEmployeeRepository;
                case nameof(AssetServiceRecord):
                    return uow.AssetServiceRecordRepository;
                case nameof(AssetStandard):
                    return uow.AssetStandardRepository;
                case nameof(AssetVendor):
                    return uow.AssetVendorRepository;
                case nameof(Sop):
                    return uow.SopRepository;
                case nameof(SopType):
                    return uow.SopTypeRepository;
                case nameof(Tool):
                    return uow.ToolRepository;
                case nameof(ToolServiceRecord):
                    return uow.ToolServiceRecordRepository;
                case nameof(ToolAttribute):
                    return uow.ToolAttributeRepository;
                case nameof(ToolRangeAttribute):
                    return uow.ToolRangeAttributeRepository;
                case nameof(ToolErrorCorrection):
                    return uow.ToolErrorCorrectionRepository;
                case nameof(ToolRange):
                    return uow.ToolRangeRepository;
                case nameof(ToolPreference):
                    return uow.ToolPreferenceRepository;
                case nameof(Address):
                    return uow.AddressRepository;
                case nameof(Category):
                    return uow.CategoryRepository;
                case nameof(CategoryAlias):
                    return uow.CategoryAliasRepository;
                case nameof(Country):
                    return uow.CountryRepository;
                case nameof(Parameter):
                    return uow.ParameterRepository;
                case nameof(State):
                    return uow.StateRepository;
                case nameof(ToolType):
                    return uow.ToolTypeRepository;
                case nameof(Area):
                    return uow.AreaRepository;
                case nameof(Certification):
                    return uow.CertificationRepository;
                case nameof(SiteCertification):
                    return uow.SiteCertificationRepository;
                case nameof(CertificationCapability):
                    return uow.CertificationCapabilityRepository;
                case nameof(Classification):
                    return uow.ClassificationRepository;
                case nameof(ClientVendor):
                    return uow.ClientVendorRepository;
                case nameof(Company):
                    return uow.CompanyRepository;
                case nameof(ClientClass):
                    return uow.ClientClassRepository;
                case nameof(ClientArea):
                    return uow.ClientAreaRepository;
                case nameof(Department):
                    return uow.DepartmentRepository;
                case nameof(Employee):
                    return uow.EmployeeRepository;
                case nameof(EmployeeDepartment):
                    return uow.EmployeeDepartmentRepository;
                // CompanyLookup has no return of its own. It falls through to the next label and
                // receives the same store as ServiceOrderWorkStatus. A new case placed between
                // these two labels would change what CompanyLookup resolves to.
                case nameof(DeletedItemLookup.CompanyLookup):
                case nameof(ServiceOrderWorkStatus):
                    return uow.ServiceOrderWorkStatusRepository;
                case nameof(Technique):
                    return uow.TechniqueRepository;
                case nameof(Setting):
                    return uow.SettingRepository;
                case nameof(ClientServiceLevelParameter):
                    return uow.ClientServiceLevelParameterRepository;
                case nameof(ClientServicePricing):
                    return uow.ClientServicePricingRepository;
                case nameof(ReportDefinition):
                    return uow.ReportDefinitionRepository;
                case nameof(ReportPreference):
                    return uow.ReportPreferenceRepository;
                case nameof(ReportVariable):
                    return uow.ReportVariableRepository;
                case nameof(ReportVariableValue):
                    return uow.ReportVariableValueRepository;
                case nameof(ReportVariant):
                    return uow.ReportVariantRepository;
                case nameof(ServiceCategory):
                    // The cases from ServiceCategory to ServiceType appear in largely the same
                    // order in the context-based overload. That overload also has
                    // ServiceTemplateSite, ServiceOptionPrice, TaggedAsset and
                    // TaggedAssetServiceType inserted, which have no case here. The order has no
                    // effect at run time.
                    return uow.ServiceCategoryRepository;
                case nameof(ServiceGroup):
                    return uow.ServiceGroupRepository;
                case nameof(ServiceGroupCharge):
                    return uow.ServiceGroupChargeRepository;
                case nameof(ServiceGroupPart):
                    return uow.ServiceGroupPartRepository;
                case nameof(ServiceGroupReport):
                    return uow.ServiceGroupReportRepository;
                case nameof(ServiceGroupRequest):
                    return uow.ServiceGroupRequestRepository;
                case nameof(ServiceLevel):
                    return uow.ServiceLevelRepository;
                case nameof(ServiceLevelParameter):
                    return uow.ServiceLevelParameterRepository;
                case nameof(ServiceMeasurement):
                    return uow.ServiceMeasurementRepository;
                case nameof(ServiceMeasurementField):
                    return uow.ServiceMeasurementFieldRepository;
                case nameof(ServiceOption):
                    return uow.ServiceOptionRepository;
                case nameof(ServiceOptionField):
                    return uow.ServiceOptionFieldRepository;
                case nameof(ServiceOptionParameter):
                    return uow.ServiceOptionParameterRepository;
                case nameof(ServiceParameter):
                    return uow.ServiceParameterRepository;
                case nameof(ServiceParameterOverride):
                    return uow.ServiceParameterOverrideRepository;
                case nameof(ServicePricing):
                    return uow.ServicePricingRepository;
                case nameof(ServicePricingSite):
                    return uow.ServicePricingSiteRepository;
                case nameof(ServiceTask):
                    return uow.ServiceTaskRepository;
                case nameof(ServiceTaskPrice):
                    return uow.ServiceTaskPriceRepository;
                case nameof(ServiceTaskPriceAttribute):
                    return uow.ServiceTaskPriceAttributeRepository;
                case nameof(ServiceType):
                    return uow.ServiceTypeRepository;
                case nameof(ServiceOrderItemField):
                    // ServiceOrderItemField sits apart from ServiceOrderItem and its Part and Task
                    // cases further down. Position carries no meaning in this switch, so
                    // regrouping cases changes nothing as long as each label keeps its own return
                    // and the CompanyLookup pair stays together.
                    return uow.ServiceOrderItemFieldRepository;
                case nameof(EmployeeToolSelection):
                    return uow.EmployeeToolSelectionRepository;
                case nameof(Measurement):
                    return uow.MeasurementRepository;
                case nameof(MeasurementBatch):
                    return uow.MeasurementBatchRepository;
                case nameof(MeasurementCondition):
                    return uow.MeasurementConditionRepository;
                case nameof(MeasurementConditionFactor):
                    return uow.MeasurementConditionFactorRepository;
                case nameof(MeasurementField):
                    return uow.MeasurementFieldRepository;
                case nameof(MeasurementPoint):
                    return uow.MeasurementPointRepository;
                case nameof(MeasurementPointToolRange):
                    return uow.MeasurementPointToolRangeRepository;
                case nameof(MeasurementPointTolerance):
                    return uow.MeasurementPointToleranceRepository;
                case nameof(MeasurementSet):
                    return uow.MeasurementSetRepository;
                case nameof(MeasurementTool):
                    return uow.MeasurementToolRepository;
                case nameof(OfflineOrderNumber):
                    return uow.OfflineOrderNumberRepository;
                case nameof(ServiceCharge):
                    return uow.ServiceChargeRepository;
                case nameof(ServiceChargePrice):
                    return uow.ServiceChargePriceRepository;
                case nameof(ServiceContract):
                    return uow.ServiceContractRepository;
                case nameof(ServiceOrder):
                    return uow.ServiceOrderRepository;
                case nameof(ServiceOrderAssignment):
                    return uow.ServiceOrderAssignmentRepository;
                case nameof(ServiceOrderItem):
                    return uow.ServiceOrderItemRepository;
                case nameof(ServiceOrderItemPart):
                    return uow.ServiceOrderItemPartRepository;
                case nameof(ServiceOrderItemTask):
                    return uow.ServiceOrderItemTaskRepository;
                case nameof(ServiceOrderTask):
                    return uow.ServiceOrderTaskRepository;
                case nameof(Currency):
                    return uow.CurrencyRepository;
                // Written with its namespace because nameof(Attribute) would be ambiguous with
                // System.Attribute, which is in scope through "using System". Only the simple name
                // "Attribute" ends up in the label either way.
                case nameof(Domain.Models.Products.Attribute):
                    return uow.AttributeRepository;
                case nameof(Manufacturer):
                    return uow.ManufacturerRepository;
                // typeof(Product).Name is "Product", which selects ProductRepository. A
                // constructed generic such as typeof(List<Product>) has the Name "List`1", which
                // matches no label, so the method throws ArgumentException("List`1").
                case nameof(Product):
                    return uow.ProductRepository;
                case nameof(ProductAttribute):
                    return uow.ProductAttributeRepository;
                case nameof(ProductPart):
                    return uow.ProductPartRepository;
                case nameof(ProductPartCompatability):
                    return uow.ProductPartCompatabilityRepository;
                case nameof(AssetServiceSchedule):
                    return uow.AssetServiceScheduleRepository;
                case nameof(ServiceSchedule):
                    return uow.ServiceScheduleRepository;
                case nameof(ServiceScheduleOption):
                    return uow.ServiceScheduleOptionRepository;
                case nameof(ServiceScheduleSegment):
                    return uow.ServiceScheduleSegmentRepository;
                case nameof(SegmentEmployee):
                    return uow.SegmentEmployeeRepository;
                // Written with its namespace because System.Environment is also in scope. As with
                // Attribute, only the simple name "Environment" is compared at run time.
                case nameof(Domain.Models.Sites.Environment):
                    return uow.EnvironmentRepository;
                case nameof(EnvironmentFactor):
                    return uow.EnvironmentFactorRepository;
                case nameof(Site):
                    return uow.SiteRepository;
                case nameof(Station):
                    return uow.StationRepository;
                case nameof(UncertaintyBudget):
                    return uow.UncertaintyBudgetRepository;
                case nameof(UncertaintyComponent):
                    return uow.UncertaintyComponentRepository;
                case nameof(UncertaintyValue):
                    return uow.UncertaintyValueRepository;
                case nameof(ProductStandard):
                    return uow.ProductStandardRepository;
                case nameof(Specification):
                    return uow.SpecificationRepository;
                case nameof(SpecificationTolerance):
                    return uow.SpecificationToleranceRepository;
                case nameof(Standard):
                    return uow.StandardRepository;
                case nameof(StandardGroup):
                    return uow.StandardGroupRepository;
                case nameof(ConversionRule):
                    return uow.ConversionRuleRepository;
                case nameof(ServiceOrderItemStatus):
                    return uow.ServiceOrderItemStatusRepository;
                case nameof(ServiceOrderItemStatusHistory):
                    return uow.ServiceOrderItemStatusHistoryRepository;
                case nameof(ServiceOrderItemStatusAttribute):
                    return uow.ServiceOrderItemStatusAttributeRepository;
                case nameof(CurrentNextServiceOrderItemStatus):
                    return uow.CurrentNextServiceOrderItemStatusRepository;
                case nameof(PriorNextServiceOrderItemStatus):
                    return uow.PriorNextServiceOrderItemStatusRepository;
                case nameof(ServiceOrderItemStatusEmployee):
                    return uow.ServiceOrderItemStatusEmployeeRepository;
                case nameof(AssetSystemComponent):
                    // A new type goes above the closing brace with its own return. A label
                    // followed by other statements but no return fails to compile, because C#
                    // forbids control falling out of a non-empty case section.
                    return uow.AssetSystemComponentRepository;
            }

            // Reached only when no case matched. The argument is passed as the exception message,
            // not as the parameter name, so the message holds just the unmatched type name. For
            // example, passing typeof(AssetServiceForecast), which is handled only by the overload
            // below, ends up here with the message "AssetServiceForecast".
            throw new ArgumentException(name);
        }

        /// <summary>
        /// Builds a new repository over the given synchronization context instead of returning one
        /// of the unit of work's own repositories. Each call creates a fresh instance, so two calls
        /// for the same type share only the context, not the repository object. The type list is
        /// wider than in the overload above. AssetServiceForecast, ServiceTemplateSite,
        /// ScheduleCategory, ServiceOrderWorkflow and the three ServiceAgreement types resolve here
        /// but throw there, so a caller cannot switch between the two overloads freely. Unknown
        /// types and a null entityType fail the same way as above.
        /// </summary>
        public static IAddSynchronized GetRepositorySource(this ISyncUnitOfWork uow, SynchronizationContext context, Type entityType)
        {
            // As above, only the simple type name is compared, so namespace and generic arguments
            // are ignored.
            var name = entityType.Name;

            // Nothing ties a label to the generic argument under it except the code itself. A case
            // with nameof(Tool) followed by new SynchronizationRepository<ToolRange> would compile
            // and send Tool items to a ToolRange store. When adding a case, both must name the
            // same entity.
            switch (name)
            {
                // Some types get SyncNewRepository and the rest get SynchronizationRepository. The
                // choice is fixed per type here, so moving a type to the other class changes how
                // its rows are written for every caller of this overload.
                case nameof(Asset):
                    // SyncNewRepository is used for 21 types: Asset, AssetServiceRecord,
                    // AssetVendor, Address, ServiceOrderItemField, the ten types whose names begin
                    // with Measurement, ServiceContract, ServiceOrder, ServiceOrderItem,
                    // ServiceOrderItemPart, ServiceOrderItemTask and ServiceOrderTask. All other
                    // cases use SynchronizationRepository, except EmployeeToolSelection.
                    return new SyncNewRepository<Asset>(context);
                case nameof(AssetArea):
                    return new SynchronizationRepository<AssetArea>(context);
                case nameof(AssetAttribute):
                    return new SynchronizationRepository<AssetAttribute>(context);
                case nameof(AssetPool):
                    return new SynchronizationRepository<AssetPool>(context);
                case nameof(AssetServiceRecord):
                    return new SyncNewRepository<AssetServiceRecord>(context);
                case nameof(AssetStandard):
                    return new SynchronizationRepository<AssetStandard>(context);
                case nameof(AssetVendor):
                    return new SyncNewRepository<AssetVendor>(context);
                case nameof(AssetEmployee):
                    return new SynchronizationRepository<AssetEmployee>(context);
                case nameof(Sop):
                    return new SynchronizationRepository<Sop>(context);
                case nameof(SopType):
                    return new SynchronizationRepository<SopType>(context);
                case nameof(Tool):
                    return new SynchronizationRepository<Tool>(context);
                case nameof(ToolServiceRecord):
                    return new SynchronizationRepository<ToolServiceRecord>(context);
                case nameof(ToolAttribute):
                    return new SynchronizationRepository<ToolAttribute>(context);
                case nameof(ToolRangeAttribute):
                    return new SynchronizationRepository<ToolRangeAttribute>(context);
                case nameof(ToolErrorCorrection):
                    return new SynchronizationRepository<ToolErrorCorrection>(context);
                case nameof(ToolRange):
                    return new SynchronizationRepository<ToolRange>(context);
                case nameof(ToolPreference):
                    return new SynchronizationRepository<ToolPreference>(context);
                case nameof(AssetServiceForecast):
                    return new SynchronizationRepository<AssetServiceForecast>(context);
                case nameof(Address):
                    return new SyncNewRepository<Address>(context);
                case nameof(Category):
                    return new SynchronizationRepository<Category>(context);
                case nameof(CategoryAlias):
                    return new SynchronizationRepository<CategoryAlias>(context);
                case nameof(Country):
                    return new SynchronizationRepository<Country>(context);
                case nameof(Parameter):
                    return new SynchronizationRepository<Parameter>(context);
                case nameof(State):
                    return new SynchronizationRepository<State>(context);
                case nameof(ToolType):
                    return new SynchronizationRepository<ToolType>(context);
                case nameof(Area):
                    return new SynchronizationRepository<Area>(context);
                case nameof(Certification):
                    return new SynchronizationRepository<Certification>(context);
                case nameof(SiteCertification):
                    return new SynchronizationRepository<SiteCertification>(context);
                case nameof(CertificationCapability):
                    return new SynchronizationRepository<CertificationCapability>(context);
                case nameof(Classification):
                    return new SynchronizationRepository<Classification>(context);
                case nameof(ClientVendor):
                    return new SynchronizationRepository<ClientVendor>(context);
                case nameof(Company):
                    return new SynchronizationRepository<Company>(context);
                case nameof(ClientClass):
                    return new SynchronizationRepository<ClientClass>(context);
                case nameof(ClientArea):
                    return new SynchronizationRepository<ClientArea>(context);
                case nameof(Department):
                    return new SynchronizationRepository<Department>(context);
                case nameof(Employee):
                    return new SynchronizationRepository<Employee>(context);
                case nameof(EmployeeDepartment):
                    return new SynchronizationRepository<EmployeeDepartment>(context);
                // CompanyLookup again falls through and gets a repository typed for
                // ServiceOrderWorkStatus, not one typed for CompanyLookup. A case inserted between
                // the two labels would split them.
                case nameof(DeletedItemLookup.CompanyLookup):
                case nameof(ServiceOrderWorkStatus):
                    return new SynchronizationRepository<ServiceOrderWorkStatus>(context);
                case nameof(Technique):
                    return new SynchronizationRepository<Technique>(context);
                case nameof(Setting):
                    return new SynchronizationRepository<Setting>(context);
                case nameof(ClientServiceLevelParameter):
                    return new SynchronizationRepository<ClientServiceLevelParameter>(context);
                case nameof(ClientServicePricing):
                    return new SynchronizationRepository<ClientServicePricing>(context);
                case nameof(ReportDefinition):
                    return new SynchronizationRepository<ReportDefinition>(context);
                case nameof(ReportPreference):
                    return new SynchronizationRepository<ReportPreference>(context);
                case nameof(ReportVariable):
                    return new SynchronizationRepository<ReportVariable>(context);
                case nameof(ReportVariableValue):
                    return new SynchronizationRepository<ReportVariableValue>(context);
                case nameof(ReportVariant):
                    return new SynchronizationRepository<ReportVariant>(context);
                case nameof(ServiceCategory):
                    return new SynchronizationRepository<ServiceCategory>(context);
                case nameof(ServiceGroup):
                    return new SynchronizationRepository<ServiceGroup>(context);
                case nameof(ServiceGroupCharge):
                    return new SynchronizationRepository<ServiceGroupCharge>(context);
                case nameof(ServiceGroupPart):
                    return new SynchronizationRepository<ServiceGroupPart>(context);
                case nameof(ServiceGroupReport):
                    return new SynchronizationRepository<ServiceGroupReport>(context);
                case nameof(ServiceGroupRequest):
                    return new SynchronizationRepository<ServiceGroupRequest>(context);
                case nameof(ServiceTemplateSite):
                    // ServiceTemplateSite rows are written through a repository created here,
                    // while their deletions go through uow.ServiceTemplateSiteRepository in the
                    // deletion lookup. A new object is never the one the unit of work holds, so
                    // writes and removals for this type always use different repository instances.
                    return new SynchronizationRepository<ServiceTemplateSite>(context);
                case nameof(ServiceLevel):
                    return new SynchronizationRepository<ServiceLevel>(context);
                case nameof(ServiceLevelParameter):
                    return new SynchronizationRepository<ServiceLevelParameter>(context);
                case nameof(ServiceMeasurement):
                    return new SynchronizationRepository<ServiceMeasurement>(context);
                case nameof(ServiceMeasurementField):
                    return new SynchronizationRepository<ServiceMeasurementField>(context);
                case nameof(ServiceOption):
                    return new SynchronizationRepository<ServiceOption>(context);
                case nameof(ServiceOptionField):
                    return new SynchronizationRepository<ServiceOptionField>(context);
                case nameof(ServiceOptionParameter):
                    return new SynchronizationRepository<ServiceOptionParameter>(context);
                case nameof(ServiceParameter):
                    return new SynchronizationRepository<ServiceParameter>(context);
                case nameof(ServiceParameterOverride):
                    return new SynchronizationRepository<ServiceParameterOverride>(context);
                case nameof(ServicePricing):
                    return new SynchronizationRepository<ServicePricing>(context);
                case nameof(ServicePricingSite):
                    return new SynchronizationRepository<ServicePricingSite>(context);
                case nameof(ServiceTask):
                    return new SynchronizationRepository<ServiceTask>(context);
                case nameof(ServiceTaskPrice):
                    return new SynchronizationRepository<ServiceTaskPrice>(context);
                case nameof(ServiceTaskPriceAttribute):
                    return new SynchronizationRepository<ServiceTaskPriceAttribute>(context);
                case nameof(ServiceOptionPrice):
                    // ServiceOptionPrice, TaggedAsset and TaggedAssetServiceType also resolve only
                    // in this overload. None of them has a case in the unit-of-work overload, so
                    // passing any of them there throws ArgumentException. The deletion switch
                    // names none of them either.
                    return new SynchronizationRepository<ServiceOptionPrice>(context);
                case nameof(TaggedAsset):
                    return new SynchronizationRepository<TaggedAsset>(context);
                case nameof(TaggedAssetServiceType):
                    return new SynchronizationRepository<TaggedAssetServiceType>(context);
                case nameof(ServiceType):
                    return new SynchronizationRepository<ServiceType>(context);
                case nameof(ServiceOrderItemField):
                    // ServiceOrderItemField uses SyncNewRepository, while every case from
                    // Technique down to ServiceType above it uses SynchronizationRepository.
                    return new SyncNewRepository<ServiceOrderItemField>(context);
                case nameof(EmployeeToolSelection):
                    // EmployeeToolSelection is the only type that uses a dedicated repository
                    // class instead of one of the two generic ones. Any behaviour specific to that
                    // class applies only when items come through this overload.
                    return new EmployeeToolSelectionRepository(context);
                case nameof(Measurement):
                    // MeasurementCondition and MeasurementConditionFactor are part of this run of
                    // SyncNewRepository cases. ServiceMeasurement and ServiceMeasurementField
                    // above use SynchronizationRepository, so a shared word in the name does not
                    // decide the repository class.
                    return new SyncNewRepository<Measurement>(context);
                case nameof(MeasurementBatch):
                    return new SyncNewRepository<MeasurementBatch>(context);
                case nameof(MeasurementCondition):
                    return new SyncNewRepository<MeasurementCondition>(context);
                case nameof(MeasurementConditionFactor):
                    return new SyncNewRepository<MeasurementConditionFactor>(context);
                case nameof(MeasurementField):
                    return new SyncNewRepository<MeasurementField>(context);
                case nameof(MeasurementPoint):
                    return new SyncNewRepository<MeasurementPoint>(context);
                case nameof(MeasurementPointToolRange):
                    return new SyncNewRepository<MeasurementPointToolRange>(context);
                case nameof(MeasurementPointTolerance):
                    return new SyncNewRepository<MeasurementPointTolerance>(context);
                case nameof(MeasurementSet):
                    return new SyncNewRepository<MeasurementSet>(context);
                case nameof(MeasurementTool):
                    return new SyncNewRepository<MeasurementTool>(context);
                case nameof(OfflineOrderNumber):
                    // OfflineOrderNumber, ServiceCharge and ServiceChargePrice use
                    // SynchronizationRepository between two runs of SyncNewRepository cases. The
                    // class is fixed per case, not by where the case sits.
                    return new SynchronizationRepository<OfflineOrderNumber>(context);
                case nameof(ServiceCharge):
                    return new SynchronizationRepository<ServiceCharge>(context);
                case nameof(ServiceChargePrice):
                    return new SynchronizationRepository<ServiceChargePrice>(context);
                case nameof(ServiceContract):
                    return new SyncNewRepository<ServiceContract>(context);
                case nameof(ServiceOrder):
                    return new SyncNewRepository<ServiceOrder>(context);
                case nameof(ServiceOrderAssignment):
                    // ServiceOrderAssignment uses SynchronizationRepository, although
                    // ServiceOrder, ServiceOrderItem, ServiceOrderItemPart, ServiceOrderItemTask
                    // and ServiceOrderTask around it all use SyncNewRepository.
                    return new SynchronizationRepository<ServiceOrderAssignment>(context);
                case nameof(ServiceOrderItem):
                    return new SyncNewRepository<ServiceOrderItem>(context);
                case nameof(ServiceOrderItemPart):
                    return new SyncNewRepository<ServiceOrderItemPart>(context);
                case nameof(ServiceOrderItemTask):
                    return new SyncNewRepository<ServiceOrderItemTask>(context);
                case nameof(ServiceOrderTask):
                    return new SyncNewRepository<ServiceOrderTask>(context);
                case nameof(Currency):
                    return new SynchronizationRepository<Currency>(context);
                // The namespace is spelled out in both the label and the generic argument. In the
                // argument it picks the domain model over System.Attribute, so a real type is
                // chosen, not just a name.
                case nameof(Domain.Models.Products.Attribute):
                    return new SynchronizationRepository<Domain.Models.Products.Attribute>(context);
                case nameof(Manufacturer):
                    return new SynchronizationRepository<Manufacturer>(context);
                case nameof(Product):
                    // Product, ProductAttribute, ProductPart and ProductPartCompatability all use
                    // SynchronizationRepository, while Asset at the top uses SyncNewRepository.
                    return new SynchronizationRepository<Product>(context);
                case nameof(ProductAttribute):
                    return new SynchronizationRepository<ProductAttribute>(context);
                case nameof(ProductPart):
                    return new SynchronizationRepository<ProductPart>(context);
                case nameof(ProductPartCompatability):
                    return new SynchronizationRepository<ProductPartCompatability>(context);
                case nameof(AssetServiceSchedule):
                    return new SynchronizationRepository<AssetServiceSchedule>(context);
                case nameof(ServiceSchedule):
                    return new SynchronizationRepository<ServiceSchedule>(context);
                case nameof(ScheduleCategory):
                    // ScheduleCategory sits among the ServiceSchedule cases and, like them, gets a
                    // SynchronizationRepository. Unlike them, it has no unit-of-work store and its
                    // deletion category is skipped.
                    return new SynchronizationRepository<ScheduleCategory>(context);
                case nameof(ServiceScheduleOption):
                    return new SynchronizationRepository<ServiceScheduleOption>(context);
                case nameof(ServiceScheduleSegment):
                    return new SynchronizationRepository<ServiceScheduleSegment>(context);
                case nameof(SegmentEmployee):
                    return new SynchronizationRepository<SegmentEmployee>(context);
                // The namespace is spelled out in both places so the repository is built for the
                // site model, not System.Environment.
                case nameof(Domain.Models.Sites.Environment):
                    return new SynchronizationRepository<Domain.Models.Sites.Environment>(context);
                case nameof(EnvironmentFactor):
                    return new SynchronizationRepository<EnvironmentFactor>(context);
                case nameof(Site):
                    return new SynchronizationRepository<Site>(context);
                case nameof(Station):
                    return new SynchronizationRepository<Station>(context);
                case nameof(UncertaintyBudget):
                    return new SynchronizationRepository<UncertaintyBudget>(context);
                case nameof(UncertaintyComponent):
                    return new SynchronizationRepository<UncertaintyComponent>(context);
                case nameof(UncertaintyValue):
                    return new SynchronizationRepository<UncertaintyValue>(context);
                case nameof(ProductStandard):
                    return new SynchronizationRepository<ProductStandard>(context);
                case nameof(Specification):
                    return new SynchronizationRepository<Specification>(context);
                case nameof(SpecificationTolerance):
                    return new SynchronizationRepository<SpecificationTolerance>(context);
                case nameof(Standard):
                    return new SynchronizationRepository<Standard>(context);
                case nameof(StandardGroup):
                    return new SynchronizationRepository<StandardGroup>(context);
                case nameof(ConversionRule):
                    return new SynchronizationRepository<ConversionRule>(context);
                case nameof(ServiceOrderItemStatus):
                    return new SynchronizationRepository<ServiceOrderItemStatus>(context);
                case nameof(ServiceOrderItemStatusHistory):
                    return new SynchronizationRepository<ServiceOrderItemStatusHistory>(context);
                case nameof(ServiceOrderItemStatusAttribute):
                    return new SynchronizationRepository<ServiceOrderItemStatusAttribute>(context);
                case nameof(CurrentNextServiceOrderItemStatus):
                    return new SynchronizationRepository<CurrentNextServiceOrderItemStatus>(context);
                case nameof(PriorNextServiceOrderItemStatus):
                    return new SynchronizationRepository<PriorNextServiceOrderItemStatus>(context);
                case nameof(ServiceOrderItemStatusEmployee):
                    return new SynchronizationRepository<ServiceOrderItemStatusEmployee>(context);
                // The namespace is written out for ServiceOrderWorkflow, so this label and type
                // refer to the orders model. Only the simple name "ServiceOrderWorkflow" is
                // matched at run time.
                case nameof(Domain.Models.Orders.ServiceOrderWorkflow):
                    return new SynchronizationRepository<Domain.Models.Orders.ServiceOrderWorkflow>(context);
                case nameof(AssetSystemComponent):
                    return new SynchronizationRepository<AssetSystemComponent>(context);
                case nameof(ServiceAgreement):
                    // typeof(ServiceAgreementItem).Name is "ServiceAgreementItem", which matches
                    // only the next label, not this one. Labels compare whole strings, not
                    // prefixes.
                    return new SynchronizationRepository<ServiceAgreement>(context);
                case nameof(ServiceAgreementItem):
                    return new SynchronizationRepository<ServiceAgreementItem>(context);
                case nameof(ServiceAgreementOption):
                    return new SynchronizationRepository<ServiceAgreementOption>(context);
            }

            // Same failure as the other overload. The message is the unmatched simple type name,
            // and no repository is created for that type.
            throw new ArgumentException(name);
        }
    }
}
