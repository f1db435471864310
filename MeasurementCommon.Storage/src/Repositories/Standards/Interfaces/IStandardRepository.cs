/*
 * Declares the query surface for Standard records on top of the shared
 * IBaseMeasurementRepository<Standard>. Most members are asynchronous and return lists of
 * SelectSpecificationView or SpecificationStandardView, or integer counts. Asset lookups take an
 * asset id and an optional standard id, while product and category lookups take filter objects.
 * Two members return IQueryable<Standard> instead of a Task, so callers can compose them further.
 */
using MeasurementCommon.Domain.Models.Standards;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using MeasurementCommon.Storage.Repositories.Products.Filters;
using MeasurementCommon.Storage.Repositories.Standards.Filters;
using MeasurementCommon.Storage.Repositories.Standards.Views;
using Sydabex.Core.Lib.Measurements.Tar;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models.Measurements.Init;

namespace MeasurementCommon.Storage.Repositories.Standards.Interfaces
{
    public interface IStandardRepository : IBaseMeasurementRepository<Standard>
    {
        Task<List<SelectSpecificationView>> GetAssetSelectSpecificationViewsAsync(int assetId, int? standardId);
        /// <summary>
        /// standardId is nullable here, as in the asset view query above, so the count and the list
        /// can be requested with the same arguments.
        /// </summary>
        Task<int> GetAssetStandardsCount(int assetId, int? standardId);
        Task<List<SelectSpecificationView>> GetProductSelectSpecificationViewsAsync(SelectStandardFilter filter);            
        Task<int> GetProductStandardsCount(ProductStandardCounterFilter filter);        
        /// <summary>
        /// Returns a query rather than a Task, so callers can add further operators before it is
        /// materialized.
        /// </summary>
        IQueryable<Standard> GetProductStandards(IEnumerable<int> productIds);
        Task<List<SelectSpecificationView>> GetProductGenericSelectSpecificationViewAsync(SelectStandardFilter filter);
        IQueryable<Standard> GetCategoryGenericStandards(IEnumerable<int> categoryIds);
        Task<List<SelectSpecificationView>> GetCategoryGenericSelectSpecificationViewsAsync(SelectStandardFilter filter);
        Task<List<SpecificationModel>> GetTarSpecificationsByProductsAsync(int[] productIds);
        Task<List<SpecificationStandardView>> GetSpecificationStandardViewsAsync(int standardId);
        /// <summary>
        /// Overload that selects by standard group, a set of company ids and one simple product id
        /// instead of a single standard id.
        /// </summary>
        Task<List<SpecificationStandardView>> GetSpecificationStandardViewsAsync(int standardGroupId, int[] companyIds, int simpleProductId);
        Task<StandardForceFitView> GetStandardForceFitViewAsync(int standardId);
        Task<MeasurementStandardView> GetMeasurementStandardViewAsync(int standardId);
    }
}
