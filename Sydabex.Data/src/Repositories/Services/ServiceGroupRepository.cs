/*
 * Reads service groups (templates) and what they contain for ordering: names, headers, template
 * flags, existence checks, per-category listings, and charges with resolved prices. Most methods
 * are EF Core projections over Source that run as one database query and yield null through
 * FirstOrDefaultAsync when nothing matches. The per-category listing is raw SQL through the unit
 * of work. The charge-price method queries context sets directly. The two template views split a
 * group's charges by ChargeCombination and its parts by IsItemCharge, so each charge and each part
 * appears in exactly one of them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Specifications;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Services;
using Sydabex.Data.Views.ServiceGroups;
using Sydabex.Data.Views.ServiceGroupRequests;
using Sydabex.Data.Views.ServiceOrderTemplate;
using Sydabex.Entities.Levels;
using Sydabex.Core.Lib.Enums;
using Microsoft.Data.Sqlite;

namespace Sydabex.Data.Repositories.Services
{
    /// <summary>
    /// Repository for service groups (templates); simple lookups go through EF Core, while the
    /// per-category list uses raw SQL through the unit of work.
    /// </summary>
    internal sealed class ServiceGroupRepository : Repository<ServiceGroup>, IServiceGroupRepository
    {
        /// <summary>
        /// Used here only by GetServiceGroupViewsByCategoryAsync for its raw SQL.
        /// </summary>
        private readonly IUnitOfWork _uow;

        /// <summary>
        /// The context goes to the base repository, which provides Source and _context for the LINQ
        /// queries below.
        /// </summary>
        public ServiceGroupRepository(DatabaseContext context, IUnitOfWork uow)
            : base(context)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns null when no group has this id.
        /// </summary>
        public async Task<string> GetServiceGroupNameAsync(int serviceGroupId)
        {
            // Only the name column is selected, so no group entity is loaded or tracked.
            return await Source.Where(item => item.Id == serviceGroupId)
                                .Select(item => item.ServiceGroupName)
                                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Client-side template contents: only charges combined as AllClient and only parts flagged
        /// IsItemCharge. Returns null when the id does not exist.
        /// </summary>
        public Task<ServiceOrderItemTemplateView> GetServiceOrderItemTemplateViewAsync(int serviceGroupId)
        {
            // The whole projection, nested lists included, becomes one query that loads the group
            // with its filtered charges and parts. In a translated query, a part whose product has
            // no manufacturer yields a null Manufacturer instead of throwing. The method is not
            // async and returns EF's task directly, so database errors appear only when the caller
            // awaits it.
            return Source.Where(item => item.Id == serviceGroupId)
                            .Select(item => new ServiceOrderItemTemplateView()
                            {
                                ServiceGroupCharges = item.ServiceGroupCharges.Where(groupCharge => groupCharge.ChargeCombination == ServiceGroupChargeCombinations.AllClient)
                                                                                .Select(groupCharge => new ServiceOrderChargeView()
                                                                                {
                                                                                    ServiceGroupChargeId = groupCharge.Id,
                                                                                    Description = groupCharge.ServiceCharge.Description,
                                                                                    Quantity = groupCharge.Quantity,
                                                                                    ChargeCombination = groupCharge.ChargeCombination,
                                                                                    ChargeTitle = groupCharge.ServiceCharge.Name,
                                                                                    EstimatedUnits = groupCharge.ServiceCharge.EstimatedUnits,
                                                                                    UnitName = groupCharge.ServiceCharge.UnitName,
                                                                                }).ToList(),
                                ServiceGroupParts = item.ServiceGroupParts.Where(groupPart => groupPart.IsItemCharge)
                                                                            .Select(groupPart => new ServicePartView()
                                                                            {
                                                                                ServiceGroupPartId = groupPart.Id,
                                                                                ProductId = groupPart.ProductId,
                                                                                Quantity = groupPart.Quantity,
                                                                                Name = groupPart.Product.Name,
                                                                                PartNumber = groupPart.Product.ManufacturerPartNumber,
                                                                                Manufacturer = groupPart.Product.Manufacturer.Name,
                                                                                ProductDescription = groupPart.Product.ShortDescription,
                                                                                Price = groupPart.Product.Price
                                                                            }).ToList()
                            }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Reads the three template flags of the first group matching the specification; null when
        /// none match.
        /// </summary>
        public Task<TemplateAccessibilityView> GetTemplateAccessibilityAsync(Specification<ServiceGroup> specification)
        {
            // ToExpression keeps the filter in the database, so the specification must translate
            // to SQL. When several groups match, no ordering decides which one's flags are
            // returned.
            return Source.Where(specification.ToExpression())
                            .Select(item => new TemplateAccessibilityView()
                            {
                                IsServiceTemplate = item.IsServiceTemplate,
                                IsOrderTemplate = item.IsOrderTemplate,
                                ApplyAsMaster = item.ApplyAsMaster
                            }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Complement of GetServiceOrderItemTemplateViewAsync: charges that are not AllClient and
        /// parts not flagged IsItemCharge, plus every request (task) of the group. Request order is
        /// not sorted here, so callers needing TaskOrder sequence must sort themselves.
        /// </summary>
        public Task<ServiceOrderWithinTemplateView> GetServiceOrderWithinTemplateViewAsync(int serviceGroupId)
        {
            // Example: a group with charge A (AllClient), charge B (any other combination), part P
            // (IsItemCharge) and part Q (not flagged). This view returns B, Q and all requests,
            // while GetServiceOrderItemTemplateViewAsync returns A and P. The group's own fields,
            // such as the site and service-location flags, come only from this view.
            return Source.Where(item => item.Id == serviceGroupId)
                            .Select(item => new ServiceOrderWithinTemplateView()
                            {
                                Description = item.Description,
                                IsAllSites = item.IsAllSites,
                                InHouseService = item.InHouseService,
                                IsLocalPickup = item.IsLocalPickup,
                                OnSiteService = item.OnSiteService,
                                ServiceGroupId = item.Id,
                                ServiceGroupName = item.ServiceGroupName,
                                IsShipToVendor = item.IsShipToVendor,
                                ServiceGroupRequests = item.ServiceGroupRequests.Select(request => new ServiceGroupRequestView()
                                {
                                    ServiceGroupId = request.ServiceGroupId,
                                    ServiceGroupRequestId = request.Id,
                                    Price = request.Price,
                                    IsHourly = request.IsHourly,
                                    TaskDescription = request.TaskDescription,
                                    TaskOrder = request.TaskOrder,
                                    TimeSpent = request.TimeSpent

                                }).ToList(),
                                ServiceGroupCharges = item.ServiceGroupCharges.Where(groupCharge => groupCharge.ChargeCombination != ServiceGroupChargeCombinations.AllClient)
                                                                                .Select(groupCharge => new ServiceOrderChargeView()
                                                                                {
                                                                                    ServiceGroupChargeId = groupCharge.Id,
                                                                                    Description = groupCharge.ServiceCharge.Description,
                                                                                    Quantity = groupCharge.Quantity,
                                                                                    ChargeCombination = groupCharge.ChargeCombination,
                                                                                    ChargeTitle = groupCharge.ServiceCharge.Name,
                                                                                    EstimatedUnits = groupCharge.ServiceCharge.EstimatedUnits,
                                                                                    UnitName = groupCharge.ServiceCharge.UnitName,
                                                                                }).ToList(),
                                ServiceGroupParts = item.ServiceGroupParts.Where(groupPart => !groupPart.IsItemCharge)
                                                                                .Select(groupPart => new ServicePartView()
                                                                                {
                                                                                    ServiceGroupPartId = groupPart.Id,
                                                                                    ProductId = groupPart.ProductId,
                                                                                    Quantity = groupPart.Quantity,
                                                                                    Name = groupPart.Product.Name,
                                                                                    PartNumber = groupPart.Product.ManufacturerPartNumber,
                                                                                    Manufacturer = groupPart.Product.Manufacturer.Name,
                                                                                    ProductDescription = groupPart.Product.ShortDescription,
                                                                                    Price = groupPart.Product.Price
                                                                                }).ToList()
                            }).FirstOrDefaultAsync();
        }

        /// <summary>
        /// True when at least one group matches the specification; an unmatched specification gives
        /// false, never null.
        /// </summary>
        public Task<bool> ExistsAvailableTemplateAsync(Specification<ServiceGroup> specification)
        {
            // AnyAsync becomes an EXISTS check, so no group rows are loaded.
            return Source.Where(specification.ToExpression())
                            .AnyAsync();
        }

        /// <summary>
        /// Lists service templates usable for a category. When vendorCompanyId equals companyId the
        /// caller is treated as provider, otherwise as client; a null serviceSiteId becomes 0,
        /// which disables the site filter.
        /// </summary>
        public async Task<List<ServiceGroupView>> GetServiceGroupViewsByCategoryAsync(int categoryId, int companyId, 
                                                                                        bool isInternal, int vendorCompanyId, int? serviceSiteId)
        {
            // categoryIds holds the category itself plus its RootCategoryId when present. A group
            // qualifies when one of its live service types is in that set, or when it has no live
            // service types at all. The scalar subqueries read only the first row, so a group
            // whose first live type is outside the set but another is inside may be dropped. The
            // LEFT JOIN on sites can repeat groups, which DISTINCT collapses.
            var result = await _uow.QueryAsync<ServiceGroupView>(@"
WITH RECURSIVE categoryIds AS (
    SELECT DISTINCT
        Id AS CategoryId
    FROM (
        SELECT 
            cat.Id 
        FROM Category AS cat 
        WHERE cat.Id = @CategoryId
    UNION
		SELECT 
            cat.RootCategoryId
		FROM Category as cat 
		WHERE cat.Id = @CategoryId AND cat.RootCategoryId IS NOT NULL
    ) _cat
)
SELECT DISTINCT 
    sg.Id ServiceGroupId,
    sg.ServiceGroupName, 
    sg.AllowVendorSelectSpecifications,
    sg.AllowClientSelectSpecifications,
    sg.CompanyId,
    company.CompanyName
FROM ServiceGroup sg
JOIN Company AS company ON sg.CompanyId = company.Id
LEFT JOIN ServiceTemplateSite AS sts ON sg.Id = sts.ServiceGroupId

WHERE
    (sg.CompanyId in (@VendorCompanyId, @CompanyId))
    AND (
        (@AsClient  = 1 AND (sg.CompanyId = @VendorCompanyId OR sg.CompanyId = @CompanyId AND sg.IsOutsourced = 1)) OR
        (@AsProvider  = 1 AND sg.CompanyId = @VendorCompanyId  AND
            (@IsInternal  = 0 AND sg.IsExternal = 1 OR @IsInternal  = 1 AND sg.IsInternal = 1)))
    AND (sg.IsDeleted = 0)
    AND (sg.IsServiceTemplate = 1)
    AND (sg.Visibility = 0 OR (sg.Visibility = 1 AND @AsProvider  = 1))
    AND (@ServiceSiteId = 0 OR sg.IsAllSites = 1 OR sts.SiteId =  @ServiceSiteId)
    AND (( 
        SELECT 
            _st.CategoryId AS CategoryId
        FROM ServiceType _st 
        JOIN categoryIds AS _catIds ON _catIds.CategoryId = _st.CategoryId
        WHERE 
            ServiceGroupId = sg.Id AND _st.IsDeleted = 0) IS NOT NULL 
        OR ( 
        SELECT
            _st.CategoryId
        FROM ServiceType AS _st
        WHERE 
            _st.ServiceGroupId = sg.Id AND _st.IsDeleted = 0) IS NULL)
ORDER BY sg.ServiceGroupName",
                new SqliteParameter("@CategoryId", categoryId),
                new SqliteParameter("@CompanyId", companyId),
                new SqliteParameter("@VendorCompanyId", vendorCompanyId),
                new SqliteParameter("@ServiceSiteId", serviceSiteId ?? 0),
                new SqliteParameter("@AsProvider", vendorCompanyId == companyId ? 1 : 0),
                new SqliteParameter("@AsClient", vendorCompanyId == companyId ? 0 : 1),
                new SqliteParameter("@IsInternal", isInternal));

            // Returns an empty list when nothing matches.
            return result;
        }

        /// <summary>
        /// Header view of one group with its company name; null when the id does not exist.
        /// </summary>
        public Task<ServiceGroupView> GetServiceGroupViewAsync(int serviceGroupId)
        {
            // CompanyName comes from the Company navigation inside the same query, which fills the
            // same fields as the raw SQL listing by category.
            return Source.Where(item => item.Id == serviceGroupId)
                            .Select(item => new ServiceGroupView()
                            {
                                ServiceGroupId = item.Id,
                                ServiceGroupName = item.ServiceGroupName,
                                AllowVendorSelectSpecifications = item.AllowVendorSelectSpecifications,
                                AllowClientSelectSpecifications = item.AllowClientSelectSpecifications,
                                CompanyId = item.CompanyId,
                                CompanyName = item.Company.CompanyName
                            })
                            .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Charges of the group priced by the client pricing when it has a price for the charge,
        /// otherwise by the company pricing. For an order the group quantity is the estimate.
        /// </summary>
        public Task<List<Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView>> GetServiceGroupChargeFullViewAsync(
            int serviceGroupId, int? clientServicePricingId,
            int? companyServicePricingId, bool forOrder = true)
        {
            // The price set is only referenced inside the query, so EF Core turns each lookup
            // below into a subquery instead of loading prices into memory.
            var prices = _context.Set<Sydabex.Entities.Orders.ServiceChargePrice>();
            // For each charge of the group, the client pricing's price is tried first, and the
            // company pricing's is used only when the client one is absent. Unlike the raw SQL in
            // ServiceChargeRepository, null pricing ids are passed as they are, not replaced with
            // 0. If several prices match one pricing and charge, FirstOrDefault has no ordering,
            // so which one is used is not fixed. Group charges are read with AsNoTracking, and the
            // result is a projection, so nothing is tracked.
            return (from groupCharge in _context.Set<ServiceGroupCharge>().AsNoTracking()
                    where groupCharge.ServiceGroupId == serviceGroupId
                    let price = prices.Where(item => item.ServiceChargeId == groupCharge.ServiceChargeId && item.ServicePricingId == clientServicePricingId).FirstOrDefault()
                        ?? prices.Where(item => item.ServiceChargeId == groupCharge.ServiceChargeId && item.ServicePricingId == companyServicePricingId).FirstOrDefault()
                    select new Sydabex.Data.Views.ServiceGroupCharge.ServiceGroupChargeFullView
                    {
                        // Example: with forOrder true and a group quantity of 3, EstimatedUnits is
                        // 3; with forOrder false, it is the charge's own EstimatedUnits. A found
                        // price with FixedCharge 10, PerUnitCharge 2.5 and FreeUnits 1 is copied
                        // as is. When neither pricing has a price, all three become 0 instead of
                        // null.
                        ServiceGroupChargeId = groupCharge.Id,
                        ServiceGroupId = groupCharge.ServiceGroupId,
                        Name = groupCharge.ServiceCharge.Name,
                        Description = groupCharge.ServiceCharge.Description,
                        UnitName = groupCharge.ServiceCharge.UnitName,
                        EstimatedUnits = forOrder ? groupCharge.Quantity : groupCharge.ServiceCharge.EstimatedUnits,
                        PerUnitCharge = price == null ? 0 : price.PerUnitCharge,
                        FixedCharge = price == null ? 0 : price.FixedCharge,
                        FreeUnits = price == null ? 0 : price.FreeUnits,
                        ChargeCombination = groupCharge.ChargeCombination
                    }).ToListAsync();
        }
    }
}
