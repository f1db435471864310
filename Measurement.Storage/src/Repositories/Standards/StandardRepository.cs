/*
 * Builds read queries for Standard records reached in three ways: directly or through asset links,
 * through product–standard links, and through the generic products of given categories. Most
 * public methods take a private IQueryable source and run it through FilterByCompanies,
 * SelectStandardModel and Distinct, then either list or count it, so a list and its count share
 * the same filtering. Cross-table queries start from the unit of work's ProductStandardRepository,
 * ProductRepository and SpecificationRepository sources. Nothing runs until the closing
 * ToListAsync, CountAsync or FirstOrDefaultAsync.
 */
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Storage.Repositories.Measurements.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Storage.Extensions;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Standards.Views;
using MeasurementCommon.Storage.Repositories.Standards.Filters;
using MeasurementCommon.Storage.Repositories.Products.Filters;
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Core.Lib.Measurements.Tar;
using MeasurementCommon.Storage.Repositories.Standards.Interfaces;
using Microsoft.EntityFrameworkCore;

namespace Measurement.Storage.Repositories.Standards
{
    public class StandardRepository : BaseMeasurementRepository<Standard>, IStandardRepository
    {
        /// <summary>
        /// Unit of work that supplies sibling repositories' Source queries for joins starting from
        /// product or specification tables.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;
        public StandardRepository(MeasurementDbContext context, IMeasurementUnitOfWork uow) : base(context)
        {
            _uow = uow;
        }

        public Task<List<SelectSpecificationView>> GetAssetSelectSpecificationViewsAsync(int assetId, int? standardId) => GetAssetStandards(assetId, standardId).SelectStandardModel().Distinct().ToListAsync();

        /// <summary>
        /// Matches the explicit standardId or any standard linked to the asset; a null standardId
        /// never equals an Id, so only asset links count then. Example: assetId 5 and standardId 9
        /// return standard 9 plus every standard with an AssetStandards row for asset 5.
        /// </summary>
        private IQueryable<Standard> GetAssetStandards(int assetId, int? standardId)  => Source.Where(item => item.Id == standardId || item.AssetStandards.Any(ast => ast.AssetId == assetId));

        /// <summary>
        /// Counts after projection and Distinct, so for the same arguments it equals the number of
        /// rows GetAssetSelectSpecificationViewsAsync returns.
        /// </summary>
        public Task<int> GetAssetStandardsCount(int assetId, int? standardId) => GetAssetStandards(assetId, standardId).SelectStandardModel().Distinct().CountAsync();

        /// <summary>
        /// Navigates from link rows to their Standard, so a standard linked twice appears twice
        /// until a later Distinct.
        /// </summary>
        private IQueryable<Standard> GetProductStandards(int productId) => _uow.ProductStandardRepository.Source.Where(item => item.ProductId == productId).Select(item => item.Standard);

        public Task<List<SelectSpecificationView>> GetProductSelectSpecificationViewsAsync(SelectStandardFilter filter) => GetProductStandards(filter.FilterIds)
            .FilterByCompanies(filter.ClientCompanyId, filter.VendorCompanyId, filter.AssetCompanyId, filter.IncludeSydabexSpecifications).SelectStandardModel().Distinct().ToListAsync();

        public async Task<int> GetProductStandardsCount(ProductStandardCounterFilter filter) => await GetProductStandards(filter.ProductId)
           .FilterByCompanies(filter.ClientCompanyId, filter.VendorCompanyId, filter.AssetCompanyId, filter.IncludeSydabexSpecifications)
           .SelectStandardModel().Distinct().CountAsync();

        /// <summary>
        /// Public multi-product source without its own Distinct; an empty productIds gives no rows.
        /// </summary>
        public IQueryable<Standard> GetProductStandards(IEnumerable<int> productIds) => _uow.ProductStandardRepository.Source.Where(item => productIds.Contains(item.ProductId)).Select(item => item.Standard);

        public Task<List<SelectSpecificationView>> GetProductGenericSelectSpecificationViewAsync(SelectStandardFilter filter)
            => GetProductStandards(filter.FilterIds)
            .FilterByCompanies(filter.ClientCompanyId, filter.VendorCompanyId, filter.AssetCompanyId, filter.IncludeSydabexSpecifications).SelectStandardModel().Distinct().ToListAsync();

        public IQueryable<Standard> GetCategoryGenericStandards(IEnumerable<int> categoryIds)
        {
            // Kept as an IQueryable of generic product ids in the given categories, so it is
            // composed into the outer query as a subquery instead of being loaded first.
            var genericIds = _uow.ProductRepository.Source.Where(item => item.IsGeneric).Where(item => categoryIds.Contains(item.CategoryId)).Select(item => item.Id);
            // Distinct here removes standards shared by several generic products.
            return _uow.ProductStandardRepository.Source.Where(item => genericIds.Contains(item.ProductId)).Select(item => item.Standard).Distinct();
        }

        public Task<List<SelectSpecificationView>> GetCategoryGenericSelectSpecificationViewsAsync(SelectStandardFilter filter) => GetCategoryGenericStandards(filter.FilterIds)
            .FilterByCompanies(filter.ClientCompanyId, filter.VendorCompanyId, filter.AssetCompanyId, filter.IncludeSydabexSpecifications)
            .SelectStandardModel().Distinct().ToListAsync();

        /// <summary>
        /// Returns one SpecificationModel per specification of each product's standards whose group
        /// is named Manufacturer, each tagged with its ProductId, so one product can yield several
        /// rows.
        /// </summary>
        public async Task<List<SpecificationModel>> GetTarSpecificationsByProductsAsync(int[] productIds)
        {
            // The inner join on StandardId drops products whose Manufacturer standards have no
            // specifications.
            return await _uow.ProductStandardRepository.Source
                .Where(item => productIds.Contains(item.ProductId))
                .Where(item => item.Standard.StandardGroup.GroupName == "Manufacturer")
                .Join(_uow.SpecificationRepository.Source, prodStandard => prodStandard.StandardId, spec => spec.StandardId, (prodStandard, specification) => new { ProductId = prodStandard.ProductId, Specification = specification })
                .Select(item => new SpecificationModel
                {
                    ToleranceType = item.Specification.ToleranceType,
                    ToleranceMode = item.Specification.ToleranceMode,
                    ToleranceUnit = item.Specification.ToleranceUnit,
                    RangeMax = item.Specification.RangeMax,
                    RangeMin = item.Specification.RangeMin,
                    Minimum = item.Specification.Tolerance.Minimum,
                    Maximum = item.Specification.Tolerance.Maximum,
                    Resolution = item.Specification.Resolution,
                    ResolutionCount = item.Specification.Tolerance.ResolutionCount,
                    ProductId = item.ProductId
                })
                .ToListAsync();
        }

        /// <summary>
        /// Yields one view per standard with this Id, or an empty list; SpecificationsCount is
        /// computed in the database.
        /// </summary>
        public Task<List<SpecificationStandardView>> GetSpecificationStandardViewsAsync(int standardId) =>
            Source.Where(item => item.Id == standardId).Select(item => new SpecificationStandardView { SpecificationsCount = item.Specifications.Count, StandardId = item.Id }).ToListAsync();

        /// <summary>
        /// No Distinct is applied, so a standard linked to simpleProductId twice yields two views.
        /// </summary>
        public async Task<List<SpecificationStandardView>> GetSpecificationStandardViewsAsync(int standardGroupId, int[] companyIds, int simpleProductId) => await GetStandardQuery(standardGroupId, companyIds, simpleProductId).Select(item => new SpecificationStandardView
        {
            SpecificationsCount = item.Specifications.Count,
            StandardId = item.Id
        }).ToListAsync();

        /// <summary>
        /// Returns null when no standard has the id.
        /// </summary>
        public async Task<StandardForceFitView> GetStandardForceFitViewAsync(int standardId) => await Source.Where(item => item.Id == standardId).Select(item => new StandardForceFitView()
        {
            ApplyForce = item.ApplyForce,
            ApplyFit = item.ApplyFit
        }).FirstOrDefaultAsync();

        /// <summary>
        /// Queries through the unit of work's StandardRepository rather than this instance's
        /// Source; null when the id is absent.
        /// </summary>
        public async Task<MeasurementStandardView> GetMeasurementStandardViewAsync(int standardId) 
            => await _uow.StandardRepository.Source.Where(item => item.Id == standardId)
            .SelectMeasurementStandardView().FirstOrDefaultAsync();
        /// <summary>
        /// Keeps standards linked to the product, in the given group, whose group CompanyId is in
        /// companyIds; an empty companyIds gives no rows.
        /// </summary>
        private IQueryable<Standard> GetStandardQuery(int standardGroupId, int[] companyIds, int simpleProductId) => _uow.ProductStandardRepository.Source
                .Where(item => item.ProductId == simpleProductId)
                .Where(item => item.Standard.StandardGroupId == standardGroupId)
                .Where(item => companyIds.Contains(item.Standard.StandardGroup.CompanyId))
                .Select(item => item.Standard);
    }
}
