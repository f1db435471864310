/*
 * Registers AutoMapper type maps between the sync service's response models and the mobile domain
 * models for assets, departments, addresses, clients, common lookups, sites, employees, companies,
 * certifications and settings. One private method receives the profile expression and adds each
 * pair with the same chain: CreateMap from response to domain type, the IgnoreBaseEntityMembers
 * and IgnoreAllVirtual extensions, then Bidirectional(cfg), after which IgnoreAllVirtual is
 * applied again to whatever Bidirectional returns. No object is mapped here; the maps only take
 * effect once the configuration built from cfg is used.
 */
using AutoMapper;
using Sydabex.Core.Extensions;
using Sydabex.Core.Infrastructure.Mapper;
using Sydabex.Mobile.Synchronization.Domain.Models.Assets;
using Sydabex.Mobile.Synchronization.Domain.Models.Commons;
using Sydabex.Mobile.Synchronization.Domain.Models.Companies;
using Sydabex.Mobile.Synchronization.Domain.Models.Sites;
using Sydabex.Sync.Models.Responses.Assets;
using Sydabex.Sync.Models.Responses.Clients;
using Sydabex.Sync.Models.Responses.Commons;
using Sydabex.Sync.Models.Responses.Companies;
using Sydabex.Sync.Models.Responses.Sites;

namespace Sydabex.Mobile.Synchronization.Services.Infrastructure
{
    public sealed partial class ObjectMapper : ISydabexMapper
    {
        /// <summary>
        /// Being private and static and taking only the profile expression, this holds no state of
        /// its own. It must run while the mapper configuration is still being set up, because
        /// AutoMapper fixes its maps when that configuration is built.
        /// </summary>
        private static void CompanyResponses(IProfileExpression cfg)
        {
            #region Assets

        // The response type is the source and the domain type is the destination, so mapping a
        // SopResponse yields a Sop. Any reverse direction depends on what Bidirectional(cfg)
        // registers.
        cfg.CreateMap<SopResponse, Sop>()
           .IgnoreBaseEntityMembers()
           .IgnoreAllVirtual()
           .Bidirectional(cfg)
           .IgnoreAllVirtual();

        // IgnoreAllVirtual is called twice: once on the response-to-domain expression and once on
        // the expression that Bidirectional(cfg) hands back. Dropping the second call would leave
        // that returned expression without the setting.
        cfg.CreateMap<SopTypeResponse, SopType>()
           .IgnoreBaseEntityMembers()
           .IgnoreAllVirtual()
           .Bidirectional(cfg)
           .IgnoreAllVirtual();

        #endregion
            // Department and EmployeeDepartment each get their own CreateMap statement. A new
            // model needs its own statement with the same chain.
            cfg.CreateMap<DepartmentResponse, Department>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<EmployeeDepartmentResponse, EmployeeDepartment>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<AddressResponse, Address>()
            .IgnoreBaseEntityMembers()
            .IgnoreAllVirtual()
            .Bidirectional(cfg)
            .IgnoreAllVirtual();

            cfg.CreateMap<ClientVendorResponse, ClientVendor>()
            .IgnoreBaseEntityMembers()
            .IgnoreAllVirtual()
            .Bidirectional(cfg)
            .IgnoreAllVirtual();

            cfg.CreateMap<ParameterResponse, Parameter>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            #region Commons
            cfg.CreateMap<ToolTypeResponse, ToolType>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<CategoryResponse, Category>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<CategoryAliasResponse, CategoryAlias>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
            #endregion

            #region Sites

            // The destination is written with its namespace so that the compiler binds it to the
            // domain Site model, even though Sydabex.Sync.Models.Responses.Sites is imported as
            // well.
            cfg.CreateMap<SiteResponse, Synchronization.Domain.Models.Sites.Site>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
            #endregion

            #region Employees
            cfg.CreateMap<EmployeeResponse, Employee>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
            #endregion

            #region Companies

            cfg.CreateMap<CompanyResponse, Company>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();
            #endregion

            #region Clients

            // The same qualification makes ClientClass, and ClientArea below, resolve to the
            // Companies domain namespace and not to a same-named type reachable through another
            // using directive.
            cfg.CreateMap<ClientClassResponse, Synchronization.Domain.Models.Companies.ClientClass>()
            .IgnoreBaseEntityMembers()
            .IgnoreAllVirtual()
            .Bidirectional(cfg)
            .IgnoreAllVirtual();

            cfg.CreateMap<ClientAreaResponse, Synchronization.Domain.Models.Companies.ClientArea>()
            .IgnoreBaseEntityMembers()
            .IgnoreAllVirtual()
            .Bidirectional(cfg)
            .IgnoreAllVirtual();
            #endregion
            #region Companies
            // This region repeats the Companies label, but these maps are just further statements
            // in the same method. Region names group nothing at run time.
            cfg.CreateMap<AreaResponse, Area>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<ClassificationResponse, Classification>()
                .IgnoreBaseEntityMembers()
                .IgnoreAllVirtual()
                .Bidirectional(cfg)
                .IgnoreAllVirtual();

            cfg.CreateMap<TechniqueResponse, Technique>()
            .IgnoreBaseEntityMembers()
            .IgnoreAllVirtual()
            .Bidirectional(cfg)
            .IgnoreAllVirtual();

            cfg.CreateMap<CertificationResponse, Certification>()
             .IgnoreBaseEntityMembers()
             .IgnoreAllVirtual()
             .Bidirectional(cfg)
             .IgnoreAllVirtual();

            cfg.CreateMap<SiteCertificationResponse, SiteCertification>()
             .IgnoreBaseEntityMembers()
             .IgnoreAllVirtual()
             .Bidirectional(cfg)
             .IgnoreAllVirtual();

            cfg.CreateMap<CertificationCapabilityResponse, CertificationCapability>()
             .IgnoreBaseEntityMembers()
             .IgnoreAllVirtual()
             .Bidirectional(cfg)
             .IgnoreAllVirtual();

             // Setting is the last pair registered. A new pair can be appended after it as one
             // more statement ending with the same IgnoreAllVirtual call.
             cfg.CreateMap<SettingResponse, Setting>()
            .IgnoreBaseEntityMembers()
            .IgnoreAllVirtual()
            .Bidirectional(cfg)
            .IgnoreAllVirtual();


            #endregion
        }
    }
}
