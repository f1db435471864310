/*
 * Builds the AutoMapper configuration that converts between the Sydabex.Entities types and the
 * Synchronization.Domain.Models types of the same name, in both directions. Register is the only
 * entry point. It hands one IProfileExpression to twelve private static group methods, and each of
 * them adds its pairs to that shared configuration, so nothing is returned and the class keeps no
 * state. Most pairs are set up by one identical chain: CreateMap from entity to model, the
 * IgnoreAllVirtual step, Bidirectional to reach the model-to-entity direction, then
 * IgnoreAllVirtual again. Three pairs (ToolRange, Specification and SpecificationTolerance) also
 * flatten a nested Tolerance object into plain members going to the model and rebuild it coming
 * back.
 */
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Entities.Application;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Levels;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Entities.Price;
using Sydabex.Entities.Products;
using Sydabex.Entities.Schedules;
using Sydabex.Entities.Sites;
using Sydabex.Entities.Standards;

namespace Sydabex.Mobile.Infrastructure
{
    using Measurement = Sydabex.Entities.Measurements.Measurement;
    using ServiceOrder = Sydabex.Entities.Orders.ServiceOrder;

    /// <summary>
    /// Registers the two-way mappings between the server entities and the offline sync models. Each
    /// entity type is paired with the sync model of the same name, chosen by the namespace under
    /// Synchronization.Domain.Models.
    /// </summary>
    public sealed class RegisterSyncBoundedContext : ISydabexMapper
    {
        /// <summary>
        /// Each call below only adds type maps to cfg. AutoMapper resolves maps across types when
        /// the configuration is built, so this call order creates no dependency between groups.
        /// </summary>
        public void Register(IProfileExpression cfg)
        {
            // Every group method receives this same cfg, so all of their maps end up in one
            // profile. A group call dropped from this list leaves its types with no configured
            // map, and AutoMapper then has nothing to use when asked to convert them. Application
            // contributes a single pair, SyncSettings.
            Application(cfg);
            // Assets contributes nineteen pairs, the largest group after Levels, and holds
            // ToolRange, the first of the three pairs that flatten a nested Tolerance.
            Assets(cfg);
            // Commons contributes seven pairs, all with the plain chain and no member overrides.
            Commons(cfg);
            // Companies contributes fifteen pairs, all with the plain chain.
            Companies(cfg);
            // Levels contributes thirty-three pairs: thirty with level models as targets and three
            // whose targets are Price models.
            Levels(cfg);
            // Measurements contributes eleven pairs. One of them uses the Measurement alias
            // declared at the top of the namespace.
            Measurements(cfg);
            // Orders contributes twelve pairs. One of them uses the ServiceOrder alias declared at
            // the top of the namespace.
            Orders(cfg);
            // Price contributes only the Currency pair.
            Price(cfg);
            // Products contributes six pairs. The Attribute pair needs the full entity namespace.
            Products(cfg);
            // Schedules contributes six pairs, all with the plain chain.
            Schedules(cfg);
            // Sites contributes seven pairs. The Environment pair needs the full entity namespace.
            Sites(cfg);
            // Standards contributes five pairs, two of which, Specification and
            // SpecificationTolerance, flatten and rebuild a nested Tolerance.
            Standards(cfg);
        }

        /// <summary>
        /// Registers SyncSettings with no ForMember or ForPath overrides. Every member that the
        /// IgnoreAllVirtual steps leave in is therefore paired by AutoMapper's name matching alone,
        /// in each direction.
        /// </summary>
        private static void Application(IProfileExpression cfg)
        {
            // Every block below uses the same four-step chain. The first IgnoreAllVirtual applies
            // to the entity-to-model map. Bidirectional returns the reverse map, as the swapped
            // type arguments that follow show. The last IgnoreAllVirtual therefore applies to the
            // model-to-entity direction. Dropping either IgnoreAllVirtual call leaves that one
            // direction without it.
            cfg.CreateMap<SyncSettings, Synchronization.Domain.Models.Application.SyncSettings>()
                .IgnoreAllVirtual<SyncSettings, Synchronization.Domain.Models.Application.SyncSettings>()
                .Bidirectional<SyncSettings, Synchronization.Domain.Models.Application.SyncSettings>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Application.SyncSettings, SyncSettings>();
        }

        /// <summary>
        /// ToolRange is the only pair here with member overrides. It renames the Tolerance values
        /// on the way to the model. For example, a Tolerance with Minimum 0.1 and Maximum 0.9
        /// arrives as ToleranceMin 0.1 and ToleranceMax 0.9, and the reverse ForPath steps write
        /// those two values back into Tolerance.Minimum and Tolerance.Maximum. AutoMapper's name
        /// matching alone cannot pair ToleranceMin with Tolerance.Minimum, so each of these members
        /// is spelled out in both directions.
        /// </summary>
        private static void Assets(IProfileExpression cfg)
        {
            // No model namespace is imported, so each model type is named from Synchronization
            // downward. C# looks for Synchronization first inside Sydabex.Mobile.Infrastructure
            // and then in each enclosing namespace out to the global one. The same lookup applies
            // to every model name in this class.
            cfg.CreateMap<Asset, Synchronization.Domain.Models.Assets.Asset>()
                .IgnoreAllVirtual<Asset, Synchronization.Domain.Models.Assets.Asset>()
                .Bidirectional<Asset, Synchronization.Domain.Models.Assets.Asset>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.Asset, Asset>();

            // AssetEmployee has no overrides. A model member that matches nothing on the entity by
            // name or flattening keeps its default value. Where AutoMapper's configuration
            // validation is run, it reports such a member.
            cfg.CreateMap<AssetEmployee, Synchronization.Domain.Models.Assets.AssetEmployee>()
                .IgnoreAllVirtual<AssetEmployee, Synchronization.Domain.Models.Assets.AssetEmployee>()
                .Bidirectional<AssetEmployee, Synchronization.Domain.Models.Assets.AssetEmployee>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetEmployee, AssetEmployee>();

            // AssetArea is its own type pair. Area and ClientArea in the Companies group are
            // mapped separately, so a change to one of these maps leaves the others as they are.
            cfg.CreateMap<AssetArea, Synchronization.Domain.Models.Assets.AssetArea>()
                .IgnoreAllVirtual<AssetArea, Synchronization.Domain.Models.Assets.AssetArea>()
                .Bidirectional<AssetArea, Synchronization.Domain.Models.Assets.AssetArea>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetArea, AssetArea>();

            // AssetAttribute, ToolAttribute and ToolRangeAttribute are three independent pairs.
            // None of them is tied to the Products Attribute pair.
            cfg.CreateMap<AssetAttribute, Synchronization.Domain.Models.Assets.AssetAttribute>()
                .IgnoreAllVirtual<AssetAttribute, Synchronization.Domain.Models.Assets.AssetAttribute>()
                .Bidirectional<AssetAttribute, Synchronization.Domain.Models.Assets.AssetAttribute>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetAttribute, AssetAttribute>();

            // AssetPool uses the plain chain. The reverse half is what lets a model AssetPool be
            // turned back into the entity type.
            cfg.CreateMap<AssetPool, Synchronization.Domain.Models.Assets.AssetPool>()
                .IgnoreAllVirtual<AssetPool, Synchronization.Domain.Models.Assets.AssetPool>()
                .Bidirectional<AssetPool, Synchronization.Domain.Models.Assets.AssetPool>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetPool, AssetPool>();

            // AssetServiceRecord and ToolServiceRecord are separate pairs. If a record holds a
            // member typed as another entity registered in this class, AutoMapper converts that
            // member with the map for its own pair.
            cfg.CreateMap<AssetServiceRecord, Synchronization.Domain.Models.Assets.AssetServiceRecord>()
                .IgnoreAllVirtual<AssetServiceRecord, Synchronization.Domain.Models.Assets.AssetServiceRecord>()
                .Bidirectional<AssetServiceRecord, Synchronization.Domain.Models.Assets.AssetServiceRecord>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetServiceRecord, AssetServiceRecord>();

            // AssetStandard is kept in the Assets group, and its model name shows an Assets
            // target. The Standard pair itself is registered in the Standards group.
            cfg.CreateMap<AssetStandard, Synchronization.Domain.Models.Assets.AssetStandard>()
                .IgnoreAllVirtual<AssetStandard, Synchronization.Domain.Models.Assets.AssetStandard>()
                .Bidirectional<AssetStandard, Synchronization.Domain.Models.Assets.AssetStandard>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetStandard, AssetStandard>();

            // AssetVendor uses the plain chain. Its model-to-entity direction comes from the same
            // Bidirectional call as every other pair.
            cfg.CreateMap<AssetVendor, Synchronization.Domain.Models.Assets.AssetVendor>()
                .IgnoreAllVirtual<AssetVendor, Synchronization.Domain.Models.Assets.AssetVendor>()
                .Bidirectional<AssetVendor, Synchronization.Domain.Models.Assets.AssetVendor>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetVendor, AssetVendor>();

            // Sop and SopType are two separate pairs with the same setup. Neither map reaches into
            // the other unless a member's type calls for it.
            cfg.CreateMap<Sop, Synchronization.Domain.Models.Assets.Sop>()
                .IgnoreAllVirtual<Sop, Synchronization.Domain.Models.Assets.Sop>()
                .Bidirectional<Sop, Synchronization.Domain.Models.Assets.Sop>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.Sop, Sop>();

            // If a Sop member is typed SopType, this is the map AutoMapper uses for that member.
            cfg.CreateMap<SopType, Synchronization.Domain.Models.Assets.SopType>()
                .IgnoreAllVirtual<SopType, Synchronization.Domain.Models.Assets.SopType>()
                .Bidirectional<SopType, Synchronization.Domain.Models.Assets.SopType>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.SopType, SopType>();

            // Tool is mapped on its own. ToolRange, further down, is a separate pair, and its
            // Tolerance overrides do not apply here.
            cfg.CreateMap<Tool, Synchronization.Domain.Models.Assets.Tool>()
                .IgnoreAllVirtual<Tool, Synchronization.Domain.Models.Assets.Tool>()
                .Bidirectional<Tool, Synchronization.Domain.Models.Assets.Tool>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.Tool, Tool>();

            // ToolServiceRecord is the tool counterpart of AssetServiceRecord, with the same plain
            // chain.
            cfg.CreateMap<ToolServiceRecord, Synchronization.Domain.Models.Assets.ToolServiceRecord>()
                .IgnoreAllVirtual<ToolServiceRecord, Synchronization.Domain.Models.Assets.ToolServiceRecord>()
                .Bidirectional<ToolServiceRecord, Synchronization.Domain.Models.Assets.ToolServiceRecord>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.ToolServiceRecord, ToolServiceRecord>();

            // ToolAttribute is mapped by name matching only, in both directions.
            cfg.CreateMap<ToolAttribute, Synchronization.Domain.Models.Assets.ToolAttribute>()
                .IgnoreAllVirtual<ToolAttribute, Synchronization.Domain.Models.Assets.ToolAttribute>()
                .Bidirectional<ToolAttribute, Synchronization.Domain.Models.Assets.ToolAttribute>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.ToolAttribute, ToolAttribute>();

            // ToolRangeAttribute carries none of the Tolerance overrides that the ToolRange pair
            // has, so its members are paired by name alone.
            cfg.CreateMap<ToolRangeAttribute, Synchronization.Domain.Models.Assets.ToolRangeAttribute>()
                .IgnoreAllVirtual<ToolRangeAttribute, Synchronization.Domain.Models.Assets.ToolRangeAttribute>()
                .Bidirectional<ToolRangeAttribute, Synchronization.Domain.Models.Assets.ToolRangeAttribute>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.ToolRangeAttribute, ToolRangeAttribute>();

            // ToolErrorCorrection is registered just before ToolRange. The order of registration
            // inside a group method does not change the resulting maps.
            cfg.CreateMap<ToolErrorCorrection, Synchronization.Domain.Models.Assets.ToolErrorCorrection>()
                .IgnoreAllVirtual<ToolErrorCorrection, Synchronization.Domain.Models.Assets.ToolErrorCorrection>()
                .Bidirectional<ToolErrorCorrection, Synchronization.Domain.Models.Assets.ToolErrorCorrection>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.ToolErrorCorrection, ToolErrorCorrection>();

            // The entity keeps its tolerance in a nested Tolerance object, and the sync model
            // holds the same four values as flat members. The forward map reads each flat member
            // from Tolerance. AutoMapper's expression MapFrom returns the default when Tolerance
            // is null instead of throwing, so a missing Tolerance comes across as zeros or nulls.
            cfg.CreateMap<ToolRange, Synchronization.Domain.Models.Assets.ToolRange>()
                .ForMember(dest => dest.ResolutionCount, mo => mo.MapFrom(src => src.Tolerance.ResolutionCount))
                .ForMember(dest => dest.Precision, mo => mo.MapFrom(src => src.Tolerance.Precision))
                .ForMember(dest => dest.ToleranceMin, mo => mo.MapFrom(src => src.Tolerance.Minimum))
                .ForMember(dest => dest.ToleranceMax, mo => mo.MapFrom(src => src.Tolerance.Maximum))
                .IgnoreAllVirtual<ToolRange, Synchronization.Domain.Models.Assets.ToolRange>()
                .Bidirectional<ToolRange, Synchronization.Domain.Models.Assets.ToolRange>(cfg)
                .ForPath(dest => dest.Tolerance.Minimum, mo => mo.MapFrom(src => src.ToleranceMin))
                .ForPath(dest => dest.Tolerance.Maximum, mo => mo.MapFrom(src => src.ToleranceMax))
                .ForPath(dest => dest.Tolerance.Precision, mo => mo.MapFrom(src => src.Precision))
                .ForPath(dest => dest.Tolerance.ResolutionCount, mo => mo.MapFrom(src => src.ResolutionCount))
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.ToolRange, ToolRange>();

            // AssetSystemComponent returns to the plain chain after the ToolRange block. No
            // ForMember or ForPath step applies to it.
            cfg.CreateMap<AssetSystemComponent, Synchronization.Domain.Models.Assets.AssetSystemComponent>()
                .IgnoreAllVirtual<AssetSystemComponent, Synchronization.Domain.Models.Assets.AssetSystemComponent>()
                .Bidirectional<AssetSystemComponent, Synchronization.Domain.Models.Assets.AssetSystemComponent>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetSystemComponent, AssetSystemComponent>();

            // ToolPreference uses the plain chain in both directions.
            cfg.CreateMap<ToolPreference, Synchronization.Domain.Models.Assets.ToolPreference>()
                .IgnoreAllVirtual<ToolPreference, Synchronization.Domain.Models.Assets.ToolPreference>()
                .Bidirectional<ToolPreference, Synchronization.Domain.Models.Assets.ToolPreference>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.ToolPreference, ToolPreference>();

            // AssetServiceForecast is the nineteenth and last pair of the Assets group.
            cfg.CreateMap<AssetServiceForecast, Synchronization.Domain.Models.Assets.AssetServiceForecast>()
                .IgnoreAllVirtual<AssetServiceForecast, Synchronization.Domain.Models.Assets.AssetServiceForecast>()
                .Bidirectional<AssetServiceForecast, Synchronization.Domain.Models.Assets.AssetServiceForecast>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Assets.AssetServiceForecast, AssetServiceForecast>();
        }

        /// <summary>
        /// Adds seven pairs that no other group repeats. None of them has member overrides, so name
        /// matching decides every member in both directions.
        /// </summary>
        private static void Commons(IProfileExpression cfg)
        {
            // Address has no overrides. Where another mapped entity holds an Address member,
            // AutoMapper converts it through this pair in either direction.
            cfg.CreateMap<Address, Synchronization.Domain.Models.Commons.Address>()
                .IgnoreAllVirtual<Address, Synchronization.Domain.Models.Commons.Address>()
                .Bidirectional<Address, Synchronization.Domain.Models.Commons.Address>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Commons.Address, Address>();

            // Category is mapped here, and CategoryAlias follows as its own pair. ScheduleCategory
            // and ServiceCategory live in other groups.
            cfg.CreateMap<Category, Synchronization.Domain.Models.Commons.Category>()
                .IgnoreAllVirtual<Category, Synchronization.Domain.Models.Commons.Category>()
                .Bidirectional<Category, Synchronization.Domain.Models.Commons.Category>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Commons.Category, Category>();

            // CategoryAlias uses the plain chain.
            cfg.CreateMap<CategoryAlias, Synchronization.Domain.Models.Commons.CategoryAlias>()
                .IgnoreAllVirtual<CategoryAlias, Synchronization.Domain.Models.Commons.CategoryAlias>()
                .Bidirectional<CategoryAlias, Synchronization.Domain.Models.Commons.CategoryAlias>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Commons.CategoryAlias, CategoryAlias>();

            // Country is mapped as its own pair, so a member of this type on another entity is
            // converted through this map.
            cfg.CreateMap<Country, Synchronization.Domain.Models.Commons.Country>()
                .IgnoreAllVirtual<Country, Synchronization.Domain.Models.Commons.Country>()
                .Bidirectional<Country, Synchronization.Domain.Models.Commons.Country>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Commons.Country, Country>();

            // Parameter is written unqualified, so it comes from one of the Sydabex.Entities
            // imports. A second Parameter type in another imported namespace would make this
            // reference ambiguous and stop the build.
            cfg.CreateMap<Parameter, Synchronization.Domain.Models.Commons.Parameter>()
                .IgnoreAllVirtual<Parameter, Synchronization.Domain.Models.Commons.Parameter>()
                .Bidirectional<Parameter, Synchronization.Domain.Models.Commons.Parameter>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Commons.Parameter, Parameter>();

            // State is also unqualified and relies on being the only State type among the imported
            // namespaces.
            cfg.CreateMap<State, Synchronization.Domain.Models.Commons.State>()
                .IgnoreAllVirtual<State, Synchronization.Domain.Models.Commons.State>()
                .Bidirectional<State, Synchronization.Domain.Models.Commons.State>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Commons.State, State>();

            // ToolType targets the Commons model namespace, not Assets, even though the Tool pairs
            // are registered in the Assets group.
            cfg.CreateMap<ToolType, Synchronization.Domain.Models.Commons.ToolType>()
                .IgnoreAllVirtual<ToolType, Synchronization.Domain.Models.Commons.ToolType>()
                .Bidirectional<ToolType, Synchronization.Domain.Models.Commons.ToolType>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Commons.ToolType, ToolType>();
        }

        /// <summary>
        /// Adds fifteen pairs, each with the plain chain and no member overrides, so name matching
        /// governs every one of them.
        /// </summary>
        private static void Companies(IProfileExpression cfg)
        {
            // Area is one of three area pairs in this class, along with AssetArea in Assets and
            // ClientArea below. Each is configured on its own.
            cfg.CreateMap<Area, Synchronization.Domain.Models.Companies.Area>()
                .IgnoreAllVirtual<Area, Synchronization.Domain.Models.Companies.Area>()
                .Bidirectional<Area, Synchronization.Domain.Models.Companies.Area>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Area, Area>();

            // Certification is the base pair here. SiteCertification and CertificationCapability
            // follow as separate maps.
            cfg.CreateMap<Certification, Synchronization.Domain.Models.Companies.Certification>()
                .IgnoreAllVirtual<Certification, Synchronization.Domain.Models.Companies.Certification>()
                .Bidirectional<Certification, Synchronization.Domain.Models.Companies.Certification>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Certification, Certification>();

            // SiteCertification targets the Companies model namespace, although a Site pair is
            // registered in the Sites group.
            cfg.CreateMap<SiteCertification, Synchronization.Domain.Models.Companies.SiteCertification>()
                .IgnoreAllVirtual<SiteCertification, Synchronization.Domain.Models.Companies.SiteCertification>()
                .Bidirectional<SiteCertification, Synchronization.Domain.Models.Companies.SiteCertification>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.SiteCertification, SiteCertification>();

            // CertificationCapability uses the plain chain.
            cfg.CreateMap<CertificationCapability, Synchronization.Domain.Models.Companies.CertificationCapability>()
                .IgnoreAllVirtual<CertificationCapability, Synchronization.Domain.Models.Companies.CertificationCapability>()
                .Bidirectional<CertificationCapability, Synchronization.Domain.Models.Companies.CertificationCapability>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.CertificationCapability, CertificationCapability>();

            // Classification uses the plain chain in both directions.
            cfg.CreateMap<Classification, Synchronization.Domain.Models.Companies.Classification>()
                .IgnoreAllVirtual<Classification, Synchronization.Domain.Models.Companies.Classification>()
                .Bidirectional<Classification, Synchronization.Domain.Models.Companies.Classification>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Classification, Classification>();

            // Setting is a separate pair from SyncSettings in the Application group. The two maps
            // do not share configuration.
            cfg.CreateMap<Setting, Synchronization.Domain.Models.Companies.Setting>()
                .IgnoreAllVirtual<Setting, Synchronization.Domain.Models.Companies.Setting>()
                .Bidirectional<Setting, Synchronization.Domain.Models.Companies.Setting>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Setting, Setting>();

            // ClientVendor is a separate pair from AssetVendor in the Assets group.
            cfg.CreateMap<ClientVendor, Synchronization.Domain.Models.Companies.ClientVendor>()
                .IgnoreAllVirtual<ClientVendor, Synchronization.Domain.Models.Companies.ClientVendor>()
                .Bidirectional<ClientVendor, Synchronization.Domain.Models.Companies.ClientVendor>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.ClientVendor, ClientVendor>();

            // Company uses the plain chain. Any member of a type that is mapped elsewhere in this
            // class is converted through that type's own map.
            cfg.CreateMap<Company, Synchronization.Domain.Models.Companies.Company>()
                .IgnoreAllVirtual<Company, Synchronization.Domain.Models.Companies.Company>()
                .Bidirectional<Company, Synchronization.Domain.Models.Companies.Company>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Company, Company>();

            // ClientClass uses the plain chain.
            cfg.CreateMap<ClientClass, Synchronization.Domain.Models.Companies.ClientClass>()
                .IgnoreAllVirtual<ClientClass, Synchronization.Domain.Models.Companies.ClientClass>()
                .Bidirectional<ClientClass, Synchronization.Domain.Models.Companies.ClientClass>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.ClientClass, ClientClass>();

            // ClientArea is the third area pair. Its setup matches Area and AssetArea.
            cfg.CreateMap<ClientArea, Synchronization.Domain.Models.Companies.ClientArea>()
                .IgnoreAllVirtual<ClientArea, Synchronization.Domain.Models.Companies.ClientArea>()
                .Bidirectional<ClientArea, Synchronization.Domain.Models.Companies.ClientArea>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.ClientArea, ClientArea>();

            // Department is mapped here, and EmployeeDepartment follows as its own pair.
            cfg.CreateMap<Department, Synchronization.Domain.Models.Companies.Department>()
                .IgnoreAllVirtual<Department, Synchronization.Domain.Models.Companies.Department>()
                .Bidirectional<Department, Synchronization.Domain.Models.Companies.Department>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Department, Department>();

            // Employee is mapped here. AssetEmployee, EmployeeDepartment, EmployeeToolSelection
            // and SegmentEmployee are separate pairs, each registered in its own group.
            cfg.CreateMap<Employee, Synchronization.Domain.Models.Companies.Employee>()
                .IgnoreAllVirtual<Employee, Synchronization.Domain.Models.Companies.Employee>()
                .Bidirectional<Employee, Synchronization.Domain.Models.Companies.Employee>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Employee, Employee>();

            // EmployeeDepartment uses the plain chain in both directions.
            cfg.CreateMap<EmployeeDepartment, Synchronization.Domain.Models.Companies.EmployeeDepartment>()
                .IgnoreAllVirtual<EmployeeDepartment, Synchronization.Domain.Models.Companies.EmployeeDepartment>()
                .Bidirectional<EmployeeDepartment, Synchronization.Domain.Models.Companies.EmployeeDepartment>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.EmployeeDepartment, EmployeeDepartment>();

            // ServiceOrderWorkStatus targets the Companies model namespace, not Orders, so its map
            // lives here rather than in the Orders group.
            cfg.CreateMap<ServiceOrderWorkStatus, Synchronization.Domain.Models.Companies.ServiceOrderWorkStatus>()
                .IgnoreAllVirtual<ServiceOrderWorkStatus, Synchronization.Domain.Models.Companies.ServiceOrderWorkStatus>()
                .Bidirectional<ServiceOrderWorkStatus, Synchronization.Domain.Models.Companies.ServiceOrderWorkStatus>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.ServiceOrderWorkStatus, ServiceOrderWorkStatus>();

            // Technique is the fifteenth and last pair of the Companies group.
            cfg.CreateMap<Technique, Synchronization.Domain.Models.Companies.Technique>()
                .IgnoreAllVirtual<Technique, Synchronization.Domain.Models.Companies.Technique>()
                .Bidirectional<Technique, Synchronization.Domain.Models.Companies.Technique>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Companies.Technique, Technique>();
        }

        /// <summary>
        /// Adds thirty pairs whose targets are level models, then three whose targets are Price
        /// models, thirty-three in all. None has member overrides.
        /// </summary>
        private static void Levels(IProfileExpression cfg)
        {
            // ClientServiceLevelParameter is separate from ServiceLevelParameter further down.
            // Each has its own map with the same setup.
            cfg.CreateMap<ClientServiceLevelParameter, Synchronization.Domain.Models.Levels.ClientServiceLevelParameter>()
                .IgnoreAllVirtual<ClientServiceLevelParameter, Synchronization.Domain.Models.Levels.ClientServiceLevelParameter>()
                .Bidirectional<ClientServiceLevelParameter, Synchronization.Domain.Models.Levels.ClientServiceLevelParameter>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ClientServiceLevelParameter, ClientServiceLevelParameter>();

            // ClientServicePricing is separate from ServicePricing and ServicePricingSite, which
            // are registered later in this method.
            cfg.CreateMap<ClientServicePricing, Synchronization.Domain.Models.Levels.ClientServicePricing>()
                .IgnoreAllVirtual<ClientServicePricing, Synchronization.Domain.Models.Levels.ClientServicePricing>()
                .Bidirectional<ClientServicePricing, Synchronization.Domain.Models.Levels.ClientServicePricing>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ClientServicePricing, ClientServicePricing>();

            // ReportDefinition begins the five report pairs, each with the plain chain.
            cfg.CreateMap<ReportDefinition, Synchronization.Domain.Models.Levels.ReportDefinition>()
                .IgnoreAllVirtual<ReportDefinition, Synchronization.Domain.Models.Levels.ReportDefinition>()
                .Bidirectional<ReportDefinition, Synchronization.Domain.Models.Levels.ReportDefinition>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ReportDefinition, ReportDefinition>();

            // ReportPreference uses the plain chain.
            cfg.CreateMap<ReportPreference, Synchronization.Domain.Models.Levels.ReportPreference>()
                .IgnoreAllVirtual<ReportPreference, Synchronization.Domain.Models.Levels.ReportPreference>()
                .Bidirectional<ReportPreference, Synchronization.Domain.Models.Levels.ReportPreference>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ReportPreference, ReportPreference>();

            // ReportVariable is mapped here, and ReportVariableValue follows as a separate pair.
            cfg.CreateMap<ReportVariable, Synchronization.Domain.Models.Levels.ReportVariable>()
                .IgnoreAllVirtual<ReportVariable, Synchronization.Domain.Models.Levels.ReportVariable>()
                .Bidirectional<ReportVariable, Synchronization.Domain.Models.Levels.ReportVariable>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ReportVariable, ReportVariable>();

            // ReportVariableValue uses the plain chain in both directions.
            cfg.CreateMap<ReportVariableValue, Synchronization.Domain.Models.Levels.ReportVariableValue>()
                .IgnoreAllVirtual<ReportVariableValue, Synchronization.Domain.Models.Levels.ReportVariableValue>()
                .Bidirectional<ReportVariableValue, Synchronization.Domain.Models.Levels.ReportVariableValue>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ReportVariableValue, ReportVariableValue>();

            // ReportVariant is the last of the report pairs.
            cfg.CreateMap<ReportVariant, Synchronization.Domain.Models.Levels.ReportVariant>()
                .IgnoreAllVirtual<ReportVariant, Synchronization.Domain.Models.Levels.ReportVariant>()
                .Bidirectional<ReportVariant, Synchronization.Domain.Models.Levels.ReportVariant>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ReportVariant, ReportVariant>();

            // ServiceCategory is separate from Category in Commons and ScheduleCategory in
            // Schedules.
            cfg.CreateMap<ServiceCategory, Synchronization.Domain.Models.Levels.ServiceCategory>()
                .IgnoreAllVirtual<ServiceCategory, Synchronization.Domain.Models.Levels.ServiceCategory>()
                .Bidirectional<ServiceCategory, Synchronization.Domain.Models.Levels.ServiceCategory>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceCategory, ServiceCategory>();

            // ServiceGroup is followed by its four related pairs: Charge, Part, Report and
            // Request. Each is registered separately.
            cfg.CreateMap<ServiceGroup, Synchronization.Domain.Models.Levels.ServiceGroup>()
                .IgnoreAllVirtual<ServiceGroup, Synchronization.Domain.Models.Levels.ServiceGroup>()
                .Bidirectional<ServiceGroup, Synchronization.Domain.Models.Levels.ServiceGroup>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceGroup, ServiceGroup>();

            // ServiceGroupCharge is a different pair from ServiceCharge in the Orders group.
            cfg.CreateMap<ServiceGroupCharge, Synchronization.Domain.Models.Levels.ServiceGroupCharge>()
                .IgnoreAllVirtual<ServiceGroupCharge, Synchronization.Domain.Models.Levels.ServiceGroupCharge>()
                .Bidirectional<ServiceGroupCharge, Synchronization.Domain.Models.Levels.ServiceGroupCharge>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceGroupCharge, ServiceGroupCharge>();

            // ServiceGroupPart uses the plain chain.
            cfg.CreateMap<ServiceGroupPart, Synchronization.Domain.Models.Levels.ServiceGroupPart>()
                .IgnoreAllVirtual<ServiceGroupPart, Synchronization.Domain.Models.Levels.ServiceGroupPart>()
                .Bidirectional<ServiceGroupPart, Synchronization.Domain.Models.Levels.ServiceGroupPart>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceGroupPart, ServiceGroupPart>();

            // ServiceGroupReport uses the plain chain.
            cfg.CreateMap<ServiceGroupReport, Synchronization.Domain.Models.Levels.ServiceGroupReport>()
                .IgnoreAllVirtual<ServiceGroupReport, Synchronization.Domain.Models.Levels.ServiceGroupReport>()
                .Bidirectional<ServiceGroupReport, Synchronization.Domain.Models.Levels.ServiceGroupReport>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceGroupReport, ServiceGroupReport>();

            // ServiceGroupRequest is the last of the service group pairs.
            cfg.CreateMap<ServiceGroupRequest, Synchronization.Domain.Models.Levels.ServiceGroupRequest>()
                .IgnoreAllVirtual<ServiceGroupRequest, Synchronization.Domain.Models.Levels.ServiceGroupRequest>()
                .Bidirectional<ServiceGroupRequest, Synchronization.Domain.Models.Levels.ServiceGroupRequest>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceGroupRequest, ServiceGroupRequest>();

            // ServiceTemplateSite targets the Levels model namespace, although a Site pair is
            // registered in the Sites group.
            cfg.CreateMap<ServiceTemplateSite, Synchronization.Domain.Models.Levels.ServiceTemplateSite>()
                .IgnoreAllVirtual<ServiceTemplateSite, Synchronization.Domain.Models.Levels.ServiceTemplateSite>()
                .Bidirectional<ServiceTemplateSite, Synchronization.Domain.Models.Levels.ServiceTemplateSite>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceTemplateSite, ServiceTemplateSite>();

            // ServiceLevel uses the plain chain. Members typed as other pairs registered here go
            // through those pairs' maps.
            cfg.CreateMap<ServiceLevel, Synchronization.Domain.Models.Levels.ServiceLevel>()
                .IgnoreAllVirtual<ServiceLevel, Synchronization.Domain.Models.Levels.ServiceLevel>()
                .Bidirectional<ServiceLevel, Synchronization.Domain.Models.Levels.ServiceLevel>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceLevel, ServiceLevel>();

            // ServiceLevelParameter is the counterpart of ClientServiceLevelParameter above, with
            // the same setup.
            cfg.CreateMap<ServiceLevelParameter, Synchronization.Domain.Models.Levels.ServiceLevelParameter>()
                .IgnoreAllVirtual<ServiceLevelParameter, Synchronization.Domain.Models.Levels.ServiceLevelParameter>()
                .Bidirectional<ServiceLevelParameter, Synchronization.Domain.Models.Levels.ServiceLevelParameter>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceLevelParameter, ServiceLevelParameter>();

            // ServiceMeasurement targets the Levels model namespace. It is separate from
            // Measurement in the Measurements group.
            cfg.CreateMap<ServiceMeasurement, Synchronization.Domain.Models.Levels.ServiceMeasurement>()
                .IgnoreAllVirtual<ServiceMeasurement, Synchronization.Domain.Models.Levels.ServiceMeasurement>()
                .Bidirectional<ServiceMeasurement, Synchronization.Domain.Models.Levels.ServiceMeasurement>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceMeasurement, ServiceMeasurement>();

            // ServiceMeasurementField is separate from MeasurementField in the Measurements group.
            cfg.CreateMap<ServiceMeasurementField, Synchronization.Domain.Models.Levels.ServiceMeasurementField>()
                .IgnoreAllVirtual<ServiceMeasurementField, Synchronization.Domain.Models.Levels.ServiceMeasurementField>()
                .Bidirectional<ServiceMeasurementField, Synchronization.Domain.Models.Levels.ServiceMeasurementField>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceMeasurementField, ServiceMeasurementField>();

            // ServiceOption is mapped here. ServiceOptionParameter and ServiceOptionField are
            // registered as separate pairs.
            cfg.CreateMap<ServiceOption, Synchronization.Domain.Models.Levels.ServiceOption>()
                .IgnoreAllVirtual<ServiceOption, Synchronization.Domain.Models.Levels.ServiceOption>()
                .Bidirectional<ServiceOption, Synchronization.Domain.Models.Levels.ServiceOption>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceOption, ServiceOption>();

            // ServiceOptionParameter uses the plain chain.
            cfg.CreateMap<ServiceOptionParameter, Synchronization.Domain.Models.Levels.ServiceOptionParameter>()
                .IgnoreAllVirtual<ServiceOptionParameter, Synchronization.Domain.Models.Levels.ServiceOptionParameter>()
                .Bidirectional<ServiceOptionParameter, Synchronization.Domain.Models.Levels.ServiceOptionParameter>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceOptionParameter, ServiceOptionParameter>();

            // ServiceParameter is followed by ServiceParameterOverride, each with its own map.
            cfg.CreateMap<ServiceParameter, Synchronization.Domain.Models.Levels.ServiceParameter>()
                .IgnoreAllVirtual<ServiceParameter, Synchronization.Domain.Models.Levels.ServiceParameter>()
                .Bidirectional<ServiceParameter, Synchronization.Domain.Models.Levels.ServiceParameter>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceParameter, ServiceParameter>();

            // ServiceParameterOverride uses the plain chain in both directions.
            cfg.CreateMap<ServiceParameterOverride, Synchronization.Domain.Models.Levels.ServiceParameterOverride>()
                .IgnoreAllVirtual<ServiceParameterOverride, Synchronization.Domain.Models.Levels.ServiceParameterOverride>()
                .Bidirectional<ServiceParameterOverride, Synchronization.Domain.Models.Levels.ServiceParameterOverride>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceParameterOverride, ServiceParameterOverride>();

            // ServicePricing uses the plain chain.
            cfg.CreateMap<ServicePricing, Synchronization.Domain.Models.Levels.ServicePricing>()
                .IgnoreAllVirtual<ServicePricing, Synchronization.Domain.Models.Levels.ServicePricing>()
                .Bidirectional<ServicePricing, Synchronization.Domain.Models.Levels.ServicePricing>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServicePricing, ServicePricing>();

            // ServicePricingSite is the third pricing pair in this method.
            cfg.CreateMap<ServicePricingSite, Synchronization.Domain.Models.Levels.ServicePricingSite>()
                .IgnoreAllVirtual<ServicePricingSite, Synchronization.Domain.Models.Levels.ServicePricingSite>()
                .Bidirectional<ServicePricingSite, Synchronization.Domain.Models.Levels.ServicePricingSite>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServicePricingSite, ServicePricingSite>();

            // ServiceTask is mapped here. ServiceTaskPrice and ServiceTaskPriceAttribute follow as
            // separate pairs.
            cfg.CreateMap<ServiceTask, Synchronization.Domain.Models.Levels.ServiceTask>()
                .IgnoreAllVirtual<ServiceTask, Synchronization.Domain.Models.Levels.ServiceTask>()
                .Bidirectional<ServiceTask, Synchronization.Domain.Models.Levels.ServiceTask>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceTask, ServiceTask>();

            // ServiceTaskPrice uses the plain chain.
            cfg.CreateMap<ServiceTaskPrice, Synchronization.Domain.Models.Levels.ServiceTaskPrice>()
                .IgnoreAllVirtual<ServiceTaskPrice, Synchronization.Domain.Models.Levels.ServiceTaskPrice>()
                .Bidirectional<ServiceTaskPrice, Synchronization.Domain.Models.Levels.ServiceTaskPrice>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceTaskPrice, ServiceTaskPrice>();

            // ServiceTaskPriceAttribute uses the plain chain in both directions.
            cfg.CreateMap<ServiceTaskPriceAttribute, Synchronization.Domain.Models.Levels.ServiceTaskPriceAttribute>()
                .IgnoreAllVirtual<ServiceTaskPriceAttribute, Synchronization.Domain.Models.Levels.ServiceTaskPriceAttribute>()
                .Bidirectional<ServiceTaskPriceAttribute, Synchronization.Domain.Models.Levels.ServiceTaskPriceAttribute>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceTaskPriceAttribute, ServiceTaskPriceAttribute>();

            // ServiceType uses the plain chain.
            cfg.CreateMap<ServiceType, Synchronization.Domain.Models.Levels.ServiceType>()
                .IgnoreAllVirtual<ServiceType, Synchronization.Domain.Models.Levels.ServiceType>()
                .Bidirectional<ServiceType, Synchronization.Domain.Models.Levels.ServiceType>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceType, ServiceType>();

            // ServiceOptionField is registered apart from the other ServiceOption pairs. Where it
            // sits in the method has no effect on its map.
            cfg.CreateMap<ServiceOptionField, Synchronization.Domain.Models.Levels.ServiceOptionField>()
                .IgnoreAllVirtual<ServiceOptionField, Synchronization.Domain.Models.Levels.ServiceOptionField>()
                .Bidirectional<ServiceOptionField, Synchronization.Domain.Models.Levels.ServiceOptionField>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ServiceOptionField, ServiceOptionField>();

            // ConversionRule is the thirtieth and last pair whose target is a level model.
            cfg.CreateMap<ConversionRule, Synchronization.Domain.Models.Levels.ConversionRule>()
                .IgnoreAllVirtual<ConversionRule, Synchronization.Domain.Models.Levels.ConversionRule>()
                .Bidirectional<ConversionRule, Synchronization.Domain.Models.Levels.ConversionRule>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Levels.ConversionRule, ConversionRule>();

            // These maps target models in the Price namespace but are registered here with the
            // level maps. Only the target types matter to AutoMapper, not the method that
            // registers them.
            cfg.CreateMap<ServiceAgreement, Synchronization.Domain.Models.Price.ServiceAgreement>()
                .IgnoreAllVirtual<ServiceAgreement, Synchronization.Domain.Models.Price.ServiceAgreement>()
                .Bidirectional<ServiceAgreement, Synchronization.Domain.Models.Price.ServiceAgreement>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Price.ServiceAgreement, ServiceAgreement>();

            // ServiceAgreementItem uses the plain chain, like ServiceAgreement.
            cfg.CreateMap<ServiceAgreementItem, Synchronization.Domain.Models.Price.ServiceAgreementItem>()
                .IgnoreAllVirtual<ServiceAgreementItem, Synchronization.Domain.Models.Price.ServiceAgreementItem>()
                .Bidirectional<ServiceAgreementItem, Synchronization.Domain.Models.Price.ServiceAgreementItem>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Price.ServiceAgreementItem, ServiceAgreementItem>();

            // ServiceAgreementOption closes the Levels group.
            cfg.CreateMap<ServiceAgreementOption, Synchronization.Domain.Models.Price.ServiceAgreementOption>()
                .IgnoreAllVirtual<ServiceAgreementOption, Synchronization.Domain.Models.Price.ServiceAgreementOption>()
                .Bidirectional<ServiceAgreementOption, Synchronization.Domain.Models.Price.ServiceAgreementOption>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Price.ServiceAgreementOption, ServiceAgreementOption>();
        }

        /// <summary>
        /// Adds eleven pairs with the plain chain. None of them flattens a Tolerance, including
        /// MeasurementPointTolerance.
        /// </summary>
        private static void Measurements(IProfileExpression cfg)
        {
            // EmployeeToolSelection targets the Measurements model namespace and is separate from
            // the Employee and Tool pairs.
            cfg.CreateMap<EmployeeToolSelection, Synchronization.Domain.Models.Measurements.EmployeeToolSelection>()
                .IgnoreAllVirtual<EmployeeToolSelection, Synchronization.Domain.Models.Measurements.EmployeeToolSelection>()
                .Bidirectional<EmployeeToolSelection, Synchronization.Domain.Models.Measurements.EmployeeToolSelection>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.EmployeeToolSelection, EmployeeToolSelection>();

            // Measurement here is the alias declared at the top of the namespace. It binds to
            // Sydabex.Entities.Measurements.Measurement ahead of any Measurement type reached
            // through the file-level using directives.
            cfg.CreateMap<Measurement, Synchronization.Domain.Models.Measurements.Measurement>()
                .IgnoreAllVirtual<Measurement, Synchronization.Domain.Models.Measurements.Measurement>()
                .Bidirectional<Measurement, Synchronization.Domain.Models.Measurements.Measurement>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.Measurement, Measurement>();

            // MeasurementBatch uses the plain chain.
            cfg.CreateMap<MeasurementBatch, Synchronization.Domain.Models.Measurements.MeasurementBatch>()
                .IgnoreAllVirtual<MeasurementBatch, Synchronization.Domain.Models.Measurements.MeasurementBatch>()
                .Bidirectional<MeasurementBatch, Synchronization.Domain.Models.Measurements.MeasurementBatch>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementBatch, MeasurementBatch>();

            // MeasurementCondition is mapped here, and MeasurementConditionFactor follows as its
            // own pair.
            cfg.CreateMap<MeasurementCondition, Synchronization.Domain.Models.Measurements.MeasurementCondition>()
                .IgnoreAllVirtual<MeasurementCondition, Synchronization.Domain.Models.Measurements.MeasurementCondition>()
                .Bidirectional<MeasurementCondition, Synchronization.Domain.Models.Measurements.MeasurementCondition>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementCondition, MeasurementCondition>();

            // MeasurementConditionFactor is separate from EnvironmentFactor in the Sites group.
            cfg.CreateMap<MeasurementConditionFactor, Synchronization.Domain.Models.Measurements.MeasurementConditionFactor>()
                .IgnoreAllVirtual<MeasurementConditionFactor, Synchronization.Domain.Models.Measurements.MeasurementConditionFactor>()
                .Bidirectional<MeasurementConditionFactor, Synchronization.Domain.Models.Measurements.MeasurementConditionFactor>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementConditionFactor, MeasurementConditionFactor>();

            // MeasurementField uses the plain chain.
            cfg.CreateMap<MeasurementField, Synchronization.Domain.Models.Measurements.MeasurementField>()
                .IgnoreAllVirtual<MeasurementField, Synchronization.Domain.Models.Measurements.MeasurementField>()
                .Bidirectional<MeasurementField, Synchronization.Domain.Models.Measurements.MeasurementField>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementField, MeasurementField>();

            // MeasurementPoint is followed by two related pairs, ToolRange and Tolerance, each
            // registered on its own.
            cfg.CreateMap<MeasurementPoint, Synchronization.Domain.Models.Measurements.MeasurementPoint>()
                .IgnoreAllVirtual<MeasurementPoint, Synchronization.Domain.Models.Measurements.MeasurementPoint>()
                .Bidirectional<MeasurementPoint, Synchronization.Domain.Models.Measurements.MeasurementPoint>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementPoint, MeasurementPoint>();

            // MeasurementPointToolRange has no overrides. The Tolerance flattening configured for
            // ToolRange in Assets does not carry over to it.
            cfg.CreateMap<MeasurementPointToolRange, Synchronization.Domain.Models.Measurements.MeasurementPointToolRange>()
                .IgnoreAllVirtual<MeasurementPointToolRange, Synchronization.Domain.Models.Measurements.MeasurementPointToolRange>()
                .Bidirectional<MeasurementPointToolRange, Synchronization.Domain.Models.Measurements.MeasurementPointToolRange>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementPointToolRange, MeasurementPointToolRange>();

            // MeasurementPointTolerance is mapped by name matching only. Unlike the three
            // flattened pairs, no ForMember or ForPath step is configured for it.
            cfg.CreateMap<MeasurementPointTolerance, Synchronization.Domain.Models.Measurements.MeasurementPointTolerance>()
                .IgnoreAllVirtual<MeasurementPointTolerance, Synchronization.Domain.Models.Measurements.MeasurementPointTolerance>()
                .Bidirectional<MeasurementPointTolerance, Synchronization.Domain.Models.Measurements.MeasurementPointTolerance>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementPointTolerance, MeasurementPointTolerance>();

            // MeasurementSet uses the plain chain.
            cfg.CreateMap<MeasurementSet, Synchronization.Domain.Models.Measurements.MeasurementSet>()
                .IgnoreAllVirtual<MeasurementSet, Synchronization.Domain.Models.Measurements.MeasurementSet>()
                .Bidirectional<MeasurementSet, Synchronization.Domain.Models.Measurements.MeasurementSet>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementSet, MeasurementSet>();

            // MeasurementTool is the eleventh and last pair of the Measurements group.
            cfg.CreateMap<MeasurementTool, Synchronization.Domain.Models.Measurements.MeasurementTool>()
                .IgnoreAllVirtual<MeasurementTool, Synchronization.Domain.Models.Measurements.MeasurementTool>()
                .Bidirectional<MeasurementTool, Synchronization.Domain.Models.Measurements.MeasurementTool>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Measurements.MeasurementTool, MeasurementTool>();
        }

        /// <summary>
        /// Adds twelve pairs with the plain chain. The ServiceOrder name inside this method
        /// resolves through the alias declared at the top of the namespace.
        /// </summary>
        private static void Orders(IProfileExpression cfg)
        {
            // Registering this map in both directions lets order numbers created on the device be
            // carried back to the entity as well as down to the model.
            cfg.CreateMap<OfflineOrderNumber, Synchronization.Domain.Models.Orders.OfflineOrderNumber>()
                .IgnoreAllVirtual<OfflineOrderNumber, Synchronization.Domain.Models.Orders.OfflineOrderNumber>()
                .Bidirectional<OfflineOrderNumber, Synchronization.Domain.Models.Orders.OfflineOrderNumber>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.OfflineOrderNumber, OfflineOrderNumber>();

            // ServiceCharge is mapped here, and ServiceChargePrice follows as its own pair.
            cfg.CreateMap<ServiceCharge, Synchronization.Domain.Models.Orders.ServiceCharge>()
                .IgnoreAllVirtual<ServiceCharge, Synchronization.Domain.Models.Orders.ServiceCharge>()
                .Bidirectional<ServiceCharge, Synchronization.Domain.Models.Orders.ServiceCharge>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceCharge, ServiceCharge>();

            // ServiceChargePrice uses the plain chain.
            cfg.CreateMap<ServiceChargePrice, Synchronization.Domain.Models.Orders.ServiceChargePrice>()
                .IgnoreAllVirtual<ServiceChargePrice, Synchronization.Domain.Models.Orders.ServiceChargePrice>()
                .Bidirectional<ServiceChargePrice, Synchronization.Domain.Models.Orders.ServiceChargePrice>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceChargePrice, ServiceChargePrice>();

            // ServiceContract uses the plain chain in both directions.
            cfg.CreateMap<ServiceContract, Synchronization.Domain.Models.Orders.ServiceContract>()
                .IgnoreAllVirtual<ServiceContract, Synchronization.Domain.Models.Orders.ServiceContract>()
                .Bidirectional<ServiceContract, Synchronization.Domain.Models.Orders.ServiceContract>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceContract, ServiceContract>();

            // ServiceOrder is the alias declared at the top of the namespace. It binds to
            // Sydabex.Entities.Orders.ServiceOrder ahead of any ServiceOrder type reached through
            // the file-level using directives.
            cfg.CreateMap<ServiceOrder, Synchronization.Domain.Models.Orders.ServiceOrder>()
                .IgnoreAllVirtual<ServiceOrder, Synchronization.Domain.Models.Orders.ServiceOrder>()
                .Bidirectional<ServiceOrder, Synchronization.Domain.Models.Orders.ServiceOrder>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrder, ServiceOrder>();

            // ServiceOrderAssignment uses the plain chain.
            cfg.CreateMap<ServiceOrderAssignment, Synchronization.Domain.Models.Orders.ServiceOrderAssignment>()
                .IgnoreAllVirtual<ServiceOrderAssignment, Synchronization.Domain.Models.Orders.ServiceOrderAssignment>()
                .Bidirectional<ServiceOrderAssignment, Synchronization.Domain.Models.Orders.ServiceOrderAssignment>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrderAssignment, ServiceOrderAssignment>();

            // ServiceOrderItem is mapped here. Its Part, Task, Field and StatusHistory pairs
            // follow, each registered separately.
            cfg.CreateMap<ServiceOrderItem, Synchronization.Domain.Models.Orders.ServiceOrderItem>()
                .IgnoreAllVirtual<ServiceOrderItem, Synchronization.Domain.Models.Orders.ServiceOrderItem>()
                .Bidirectional<ServiceOrderItem, Synchronization.Domain.Models.Orders.ServiceOrderItem>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrderItem, ServiceOrderItem>();

            // ServiceOrderItemPart uses the plain chain.
            cfg.CreateMap<ServiceOrderItemPart, Synchronization.Domain.Models.Orders.ServiceOrderItemPart>()
                .IgnoreAllVirtual<ServiceOrderItemPart, Synchronization.Domain.Models.Orders.ServiceOrderItemPart>()
                .Bidirectional<ServiceOrderItemPart, Synchronization.Domain.Models.Orders.ServiceOrderItemPart>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrderItemPart, ServiceOrderItemPart>();

            // ServiceOrderItemTask is separate from ServiceOrderTask, which comes next.
            cfg.CreateMap<ServiceOrderItemTask, Synchronization.Domain.Models.Orders.ServiceOrderItemTask>()
                .IgnoreAllVirtual<ServiceOrderItemTask, Synchronization.Domain.Models.Orders.ServiceOrderItemTask>()
                .Bidirectional<ServiceOrderItemTask, Synchronization.Domain.Models.Orders.ServiceOrderItemTask>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrderItemTask, ServiceOrderItemTask>();

            // ServiceOrderTask uses the plain chain.
            cfg.CreateMap<ServiceOrderTask, Synchronization.Domain.Models.Orders.ServiceOrderTask>()
                .IgnoreAllVirtual<ServiceOrderTask, Synchronization.Domain.Models.Orders.ServiceOrderTask>()
                .Bidirectional<ServiceOrderTask, Synchronization.Domain.Models.Orders.ServiceOrderTask>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrderTask, ServiceOrderTask>();

            // ServiceOrderItemField uses the plain chain.
            cfg.CreateMap<ServiceOrderItemField, Synchronization.Domain.Models.Orders.ServiceOrderItemField>()
                .IgnoreAllVirtual<ServiceOrderItemField, Synchronization.Domain.Models.Orders.ServiceOrderItemField>()
                .Bidirectional<ServiceOrderItemField, Synchronization.Domain.Models.Orders.ServiceOrderItemField>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrderItemField, ServiceOrderItemField>();

            // ServiceOrderItemStatusHistory is the twelfth and last pair of the Orders group.
            cfg.CreateMap<ServiceOrderItemStatusHistory, Synchronization.Domain.Models.Orders.ServiceOrderItemStatusHistory>()
                .IgnoreAllVirtual<ServiceOrderItemStatusHistory, Synchronization.Domain.Models.Orders.ServiceOrderItemStatusHistory>()
                .Bidirectional<ServiceOrderItemStatusHistory, Synchronization.Domain.Models.Orders.ServiceOrderItemStatusHistory>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Orders.ServiceOrderItemStatusHistory, ServiceOrderItemStatusHistory>();
        }

        /// <summary>
        /// Registers Currency with the plain chain. Other targets in the Price model namespace are
        /// configured elsewhere in this class.
        /// </summary>
        private static void Price(IProfileExpression cfg)
        {
            // Currency is the only type mapped in this group.
            cfg.CreateMap<Currency, Synchronization.Domain.Models.Price.Currency>()
                .IgnoreAllVirtual<Currency, Synchronization.Domain.Models.Price.Currency>()
                .Bidirectional<Currency, Synchronization.Domain.Models.Price.Currency>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Price.Currency, Currency>();
        }

        /// <summary>
        /// Adds six pairs with the plain chain. Only the first needs full namespaces on both sides.
        /// </summary>
        private static void Products(IProfileExpression cfg)
        {
            // The full namespace is needed because Attribute would otherwise also match
            // System.Attribute.
            cfg.CreateMap<Sydabex.Entities.Products.Attribute, Synchronization.Domain.Models.Products.Attribute>()
                .IgnoreAllVirtual<Sydabex.Entities.Products.Attribute, Synchronization.Domain.Models.Products.Attribute>()
                .Bidirectional<Sydabex.Entities.Products.Attribute, Synchronization.Domain.Models.Products.Attribute>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Products.Attribute, Sydabex.Entities.Products.Attribute>();

            // Manufacturer uses the plain chain in both directions.
            cfg.CreateMap<Manufacturer, Synchronization.Domain.Models.Products.Manufacturer>()
                .IgnoreAllVirtual<Manufacturer, Synchronization.Domain.Models.Products.Manufacturer>()
                .Bidirectional<Manufacturer, Synchronization.Domain.Models.Products.Manufacturer>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Products.Manufacturer, Manufacturer>();

            // Product is mapped here. ProductAttribute, ProductPart and ProductPartCompatability
            // follow as separate pairs.
            cfg.CreateMap<Product, Synchronization.Domain.Models.Products.Product>()
                .IgnoreAllVirtual<Product, Synchronization.Domain.Models.Products.Product>()
                .Bidirectional<Product, Synchronization.Domain.Models.Products.Product>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Products.Product, Product>();

            // ProductAttribute is separate from the Attribute pair above and from AssetAttribute
            // in Assets.
            cfg.CreateMap<ProductAttribute, Synchronization.Domain.Models.Products.ProductAttribute>()
                .IgnoreAllVirtual<ProductAttribute, Synchronization.Domain.Models.Products.ProductAttribute>()
                .Bidirectional<ProductAttribute, Synchronization.Domain.Models.Products.ProductAttribute>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Products.ProductAttribute, ProductAttribute>();

            // ProductPart uses the plain chain.
            cfg.CreateMap<ProductPart, Synchronization.Domain.Models.Products.ProductPart>()
                .IgnoreAllVirtual<ProductPart, Synchronization.Domain.Models.Products.ProductPart>()
                .Bidirectional<ProductPart, Synchronization.Domain.Models.Products.ProductPart>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Products.ProductPart, ProductPart>();

            // ProductPartCompatability is the sixth and last pair of the Products group.
            cfg.CreateMap<ProductPartCompatability, Synchronization.Domain.Models.Products.ProductPartCompatability>()
                .IgnoreAllVirtual<ProductPartCompatability, Synchronization.Domain.Models.Products.ProductPartCompatability>()
                .Bidirectional<ProductPartCompatability, Synchronization.Domain.Models.Products.ProductPartCompatability>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Products.ProductPartCompatability, ProductPartCompatability>();
        }

        /// <summary>
        /// Adds six pairs, each with the plain chain and no member overrides.
        /// </summary>
        private static void Schedules(IProfileExpression cfg)
        {
            // AssetServiceSchedule targets the Schedules model namespace, although the other asset
            // pairs are in the Assets group.
            cfg.CreateMap<AssetServiceSchedule, Synchronization.Domain.Models.Schedules.AssetServiceSchedule>()
                .IgnoreAllVirtual<AssetServiceSchedule, Synchronization.Domain.Models.Schedules.AssetServiceSchedule>()
                .Bidirectional<AssetServiceSchedule, Synchronization.Domain.Models.Schedules.AssetServiceSchedule>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Schedules.AssetServiceSchedule, AssetServiceSchedule>();

            // ServiceSchedule is mapped here. ServiceScheduleOption and ServiceScheduleSegment
            // follow as separate pairs.
            cfg.CreateMap<ServiceSchedule, Synchronization.Domain.Models.Schedules.ServiceSchedule>()
                .IgnoreAllVirtual<ServiceSchedule, Synchronization.Domain.Models.Schedules.ServiceSchedule>()
                .Bidirectional<ServiceSchedule, Synchronization.Domain.Models.Schedules.ServiceSchedule>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Schedules.ServiceSchedule, ServiceSchedule>();

            // ScheduleCategory is separate from Category in Commons and ServiceCategory in Levels.
            cfg.CreateMap<ScheduleCategory, Synchronization.Domain.Models.Schedules.ScheduleCategory>()
                .IgnoreAllVirtual<ScheduleCategory, Synchronization.Domain.Models.Schedules.ScheduleCategory>()
                .Bidirectional<ScheduleCategory, Synchronization.Domain.Models.Schedules.ScheduleCategory>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Schedules.ScheduleCategory, ScheduleCategory>();

            // ServiceScheduleOption is separate from ServiceOption in the Levels group.
            cfg.CreateMap<ServiceScheduleOption, Synchronization.Domain.Models.Schedules.ServiceScheduleOption>()
                .IgnoreAllVirtual<ServiceScheduleOption, Synchronization.Domain.Models.Schedules.ServiceScheduleOption>()
                .Bidirectional<ServiceScheduleOption, Synchronization.Domain.Models.Schedules.ServiceScheduleOption>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Schedules.ServiceScheduleOption, ServiceScheduleOption>();

            // ServiceScheduleSegment is mapped here, and SegmentEmployee follows as its own pair.
            cfg.CreateMap<ServiceScheduleSegment, Synchronization.Domain.Models.Schedules.ServiceScheduleSegment>()
                .IgnoreAllVirtual<ServiceScheduleSegment, Synchronization.Domain.Models.Schedules.ServiceScheduleSegment>()
                .Bidirectional<ServiceScheduleSegment, Synchronization.Domain.Models.Schedules.ServiceScheduleSegment>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Schedules.ServiceScheduleSegment, ServiceScheduleSegment>();

            // SegmentEmployee is the sixth and last pair of the Schedules group.
            cfg.CreateMap<SegmentEmployee, Synchronization.Domain.Models.Schedules.SegmentEmployee>()
                .IgnoreAllVirtual<SegmentEmployee, Synchronization.Domain.Models.Schedules.SegmentEmployee>()
                .Bidirectional<SegmentEmployee, Synchronization.Domain.Models.Schedules.SegmentEmployee>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Schedules.SegmentEmployee, SegmentEmployee>();
        }

        /// <summary>
        /// Adds seven pairs with the plain chain. Only the first needs full namespaces on both
        /// sides.
        /// </summary>
        private static void Sites(IProfileExpression cfg)
        {
            // The full namespace is needed because Environment would otherwise also match
            // System.Environment.
            cfg.CreateMap<Sydabex.Entities.Sites.Environment, Synchronization.Domain.Models.Sites.Environment>()
                .IgnoreAllVirtual<Sydabex.Entities.Sites.Environment, Synchronization.Domain.Models.Sites.Environment>()
                .Bidirectional<Sydabex.Entities.Sites.Environment, Synchronization.Domain.Models.Sites.Environment>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Sites.Environment, Sydabex.Entities.Sites.Environment>();

            // EnvironmentFactor is unqualified because its name clashes with nothing else in
            // scope. It is separate from MeasurementConditionFactor.
            cfg.CreateMap<EnvironmentFactor, Synchronization.Domain.Models.Sites.EnvironmentFactor>()
                .IgnoreAllVirtual<EnvironmentFactor, Synchronization.Domain.Models.Sites.EnvironmentFactor>()
                .Bidirectional<EnvironmentFactor, Synchronization.Domain.Models.Sites.EnvironmentFactor>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Sites.EnvironmentFactor, EnvironmentFactor>();

            // Site and Station are separate pairs. SiteCertification, ServiceTemplateSite and
            // ServicePricingSite each have their own maps in other groups.
            cfg.CreateMap<Site, Synchronization.Domain.Models.Sites.Site>()
                .IgnoreAllVirtual<Site, Synchronization.Domain.Models.Sites.Site>()
                .Bidirectional<Site, Synchronization.Domain.Models.Sites.Site>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Sites.Site, Site>();

            // Station uses the plain chain in both directions.
            cfg.CreateMap<Station, Synchronization.Domain.Models.Sites.Station>()
                .IgnoreAllVirtual<Station, Synchronization.Domain.Models.Sites.Station>()
                .Bidirectional<Station, Synchronization.Domain.Models.Sites.Station>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Sites.Station, Station>();

            // UncertaintyBudget is mapped here. UncertaintyComponent and UncertaintyValue follow
            // as separate pairs.
            cfg.CreateMap<UncertaintyBudget, Synchronization.Domain.Models.Sites.UncertaintyBudget>()
                .IgnoreAllVirtual<UncertaintyBudget, Synchronization.Domain.Models.Sites.UncertaintyBudget>()
                .Bidirectional<UncertaintyBudget, Synchronization.Domain.Models.Sites.UncertaintyBudget>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Sites.UncertaintyBudget, UncertaintyBudget>();

            // UncertaintyComponent uses the plain chain.
            cfg.CreateMap<UncertaintyComponent, Synchronization.Domain.Models.Sites.UncertaintyComponent>()
                .IgnoreAllVirtual<UncertaintyComponent, Synchronization.Domain.Models.Sites.UncertaintyComponent>()
                .Bidirectional<UncertaintyComponent, Synchronization.Domain.Models.Sites.UncertaintyComponent>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Sites.UncertaintyComponent, UncertaintyComponent>();

            // UncertaintyValue is the seventh and last pair of the Sites group.
            cfg.CreateMap<UncertaintyValue, Synchronization.Domain.Models.Sites.UncertaintyValue>()
                .IgnoreAllVirtual<UncertaintyValue, Synchronization.Domain.Models.Sites.UncertaintyValue>()
                .Bidirectional<UncertaintyValue, Synchronization.Domain.Models.Sites.UncertaintyValue>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Sites.UncertaintyValue, UncertaintyValue>();
        }

        /// <summary>
        /// Adds five pairs. Specification and SpecificationTolerance get the same Tolerance
        /// overrides. Their model members use the Tolerance member names, yet AutoMapper's name
        /// matching would look for Minimum on the entity itself rather than inside Tolerance, so
        /// the overrides are still needed. For example, a Specification whose Tolerance has Minimum
        /// 10 and Maximum 20 arrives as model Minimum 10 and Maximum 20, and the reverse ForPath
        /// steps put both values back into Tolerance.
        /// </summary>
        private static void Standards(IProfileExpression cfg)
        {
            // ProductStandard is separate from the Product pairs and from AssetStandard. Its setup
            // is the plain chain.
            cfg.CreateMap<ProductStandard, Synchronization.Domain.Models.Standards.ProductStandard>()
                .IgnoreAllVirtual<ProductStandard, Synchronization.Domain.Models.Standards.ProductStandard>()
                .Bidirectional<ProductStandard, Synchronization.Domain.Models.Standards.ProductStandard>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Standards.ProductStandard, ProductStandard>();

            // This uses the same flattening as ToolRange, except the model members carry the plain
            // names Minimum, Maximum and Precision. In the forward direction, these three and
            // ResolutionCount are read from Tolerance explicitly.
            cfg.CreateMap<Specification, Synchronization.Domain.Models.Standards.Specification>()
                .ForMember(dest => dest.Minimum, mo => mo.MapFrom(src => src.Tolerance.Minimum))
                .ForMember(dest => dest.Maximum, mo => mo.MapFrom(src => src.Tolerance.Maximum))
                .ForMember(dest => dest.Precision, mo => mo.MapFrom(src => src.Tolerance.Precision))
                .ForMember(dest => dest.ResolutionCount, mo => mo.MapFrom(src => src.Tolerance.ResolutionCount))
                .IgnoreAllVirtual<Specification, Synchronization.Domain.Models.Standards.Specification>()
                .Bidirectional<Specification, Synchronization.Domain.Models.Standards.Specification>(cfg)
                .ForPath(dest => dest.Tolerance.Minimum, mo => mo.MapFrom(src => src.Minimum))
                .ForPath(dest => dest.Tolerance.Maximum, mo => mo.MapFrom(src => src.Maximum))
                .ForPath(dest => dest.Tolerance.Precision, mo => mo.MapFrom(src => src.Precision))
                .ForPath(dest => dest.Tolerance.ResolutionCount, mo => mo.MapFrom(src => src.ResolutionCount))
                .IgnoreAllVirtual<Synchronization.Domain.Models.Standards.Specification, Specification>();

            // Standard uses the plain chain.
            cfg.CreateMap<Standard, Synchronization.Domain.Models.Standards.Standard>()
                .IgnoreAllVirtual<Standard, Synchronization.Domain.Models.Standards.Standard>()
                .Bidirectional<Standard, Synchronization.Domain.Models.Standards.Standard>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Standards.Standard, Standard>();

            // StandardGroup uses the plain chain and sits between the two flattened pairs of this
            // group.
            cfg.CreateMap<StandardGroup, Synchronization.Domain.Models.Standards.StandardGroup>()
                .IgnoreAllVirtual<StandardGroup, Synchronization.Domain.Models.Standards.StandardGroup>()
                .Bidirectional<StandardGroup, Synchronization.Domain.Models.Standards.StandardGroup>(cfg)
                .IgnoreAllVirtual<Synchronization.Domain.Models.Standards.StandardGroup, StandardGroup>();

            // Here all four tolerance values are flattened explicitly in the forward direction and
            // rebuilt in the reverse one, so a round trip carries each of them across. For
            // example, Minimum 1, Maximum 2, Precision 3 and ResolutionCount 4 come back into the
            // same Tolerance members.
            cfg.CreateMap<SpecificationTolerance, Synchronization.Domain.Models.Standards.SpecificationTolerance>()
                .ForMember(dest => dest.Minimum, mo => mo.MapFrom(src => src.Tolerance.Minimum))
                .ForMember(dest => dest.Maximum, mo => mo.MapFrom(src => src.Tolerance.Maximum))
                .ForMember(dest => dest.Precision, mo => mo.MapFrom(src => src.Tolerance.Precision))
                .ForMember(dest => dest.ResolutionCount, mo => mo.MapFrom(src => src.Tolerance.ResolutionCount))
                .IgnoreAllVirtual<SpecificationTolerance, Synchronization.Domain.Models.Standards.SpecificationTolerance>()
                .Bidirectional<SpecificationTolerance, Synchronization.Domain.Models.Standards.SpecificationTolerance>(cfg)
                .ForPath(dest => dest.Tolerance.Minimum, mo => mo.MapFrom(src => src.Minimum))
                .ForPath(dest => dest.Tolerance.Maximum, mo => mo.MapFrom(src => src.Maximum))
                .ForPath(dest => dest.Tolerance.Precision, mo => mo.MapFrom(src => src.Precision))
                .ForPath(dest => dest.Tolerance.ResolutionCount, mo => mo.MapFrom(src => src.ResolutionCount))
                .IgnoreAllVirtual<Synchronization.Domain.Models.Standards.SpecificationTolerance, SpecificationTolerance>();
        }
    }
}
